/*
 * Client request to change the dance group leader. doEncode writes m_nNewLeaderID as one uint.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_ChangeDanceGroupLeader : GameMsgBase
    {
        public uint m_nNewLeaderID = 0;

        public GameMsg_C2S_ChangeDanceGroupLeader()
            : base((int)GameMsgType.MSG_C2S_ChangeDanceGroupLeader)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nNewLeaderID);

            return true;
        }
    }
}
