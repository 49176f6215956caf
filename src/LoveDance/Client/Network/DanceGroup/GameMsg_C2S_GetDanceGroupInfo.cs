/*
 * Client request for one dance group's info. doEncode writes m_nGroupID as one uint.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_GetDanceGroupInfo : GameMsgBase
    {
        public uint m_nGroupID = 0;

        public GameMsg_C2S_GetDanceGroupInfo()
            : base((int)GameMsgType.MSG_C2S_GetDanceGroupInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nGroupID);

            return true;
        }
    }
}
