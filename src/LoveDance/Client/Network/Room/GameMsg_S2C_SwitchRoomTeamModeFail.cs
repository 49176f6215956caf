/*
 * Decodes the failure answer to switching a room's team mode, whose payload is a single byte read
 * into m_ErrorType by doDecode; it never reports failure, and CreateMsg gives a new instance whose
 * field stays 0 until decoded.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// m_ErrorType is an ESwitchDanceRoomTeamModeRes.
    /// </summary>
    public class GameMsg_S2C_SwitchRoomTeamModeFail : GameMsgBase
    {
        public byte m_ErrorType = 0;

        public GameMsg_S2C_SwitchRoomTeamModeFail()
            : base((int)GameMsgType.MSG_S2C_SwitchRoomTeamModeFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchRoomTeamModeFail();
        }
    }
}
