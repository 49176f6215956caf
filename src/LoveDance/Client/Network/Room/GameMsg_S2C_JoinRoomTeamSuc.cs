/*
 * Decodes a successful team join by reading the team as one byte into m_TeamType. This is the same
 * single-byte team value that GameMsg_C2S_JoinRoomTeam sends in its own m_TeamType.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The local player joined the team m_TeamType (RoomTeamColor).
    /// </summary>
    public class GameMsg_S2C_JoinRoomTeamSuc : GameMsgBase
    {
        public byte m_TeamType = 0;

        public GameMsg_S2C_JoinRoomTeamSuc()
            : base((int)GameMsgType.MSG_S2C_JoinRoomTeamSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_TeamType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_JoinRoomTeamSuc();
        }
    }
}
