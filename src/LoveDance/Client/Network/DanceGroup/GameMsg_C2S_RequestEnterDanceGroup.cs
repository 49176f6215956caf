/*
 * Client request to enter a dance group. doEncode writes m_nGroupID as one uint.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_RequestEnterDanceGroup : GameMsgBase
    {
        public uint m_nGroupID = 0;

        public GameMsg_C2S_RequestEnterDanceGroup()
            : base((int)GameMsgType.MSG_C2S_RequestEnterDanceGroup)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nGroupID);

            return true;
        }
    }
}
