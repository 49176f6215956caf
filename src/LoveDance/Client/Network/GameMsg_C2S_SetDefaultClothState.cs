/*
 * Client request that switches the default cloth on or off. It is sent as a single bool, which is
 * false unless set before sending.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_SetDefaultClothState : GameMsgBase
    {
        public bool m_bUseDefaultCloth = false;

        public GameMsg_C2S_SetDefaultClothState()
            : base((int)GameMsgType.MSG_C2S_SetDefaultClothState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bUseDefaultCloth);

            return true;
        }
    }
}
