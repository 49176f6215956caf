/*
 * Client request to improve one pet's quality. The pet is named by the uint m_nImprovePetID, which
 * is the only field sent.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_RequestImproveQuality : GameMsgBase
    {
        public uint m_nImprovePetID = 0;

        public GameMsg_C2S_RequestImproveQuality()
            : base((int)GameMsgType.MSG_C2S_RequestImproveQuality)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nImprovePetID);

            return true;
        }
    }
}
