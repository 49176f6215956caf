/*
 * Builds the request to join a room team by writing the chosen team type as a single byte. The
 * default 0 is sent if the field is never set.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    public class GameMsg_C2S_JoinRoomTeam : GameMsgBase
    {
        public byte m_TeamType = 0;

        public GameMsg_C2S_JoinRoomTeam()
            : base((int)GameMsgType.MSG_C2S_JoinRoomTeam)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_TeamType);

            return true;
        }
    }
}
