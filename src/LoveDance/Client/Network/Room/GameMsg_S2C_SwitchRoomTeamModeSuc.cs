/*
 * Carries the success answer to switching a room's team mode, whose payload is one byte read into
 * m_TeamType; doDecode always returns true, and CreateMsg returns a fresh instance with m_TeamType
 * at 0 until it is decoded.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The room's dance mode (RoomDanceMode) is now m_TeamType.
    /// </summary>
    public class GameMsg_S2C_SwitchRoomTeamModeSuc : GameMsgBase
    {
        public byte m_TeamType = 0;

        public GameMsg_S2C_SwitchRoomTeamModeSuc()
            : base((int)GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_TeamType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchRoomTeamModeSuc();
        }
    }
}
