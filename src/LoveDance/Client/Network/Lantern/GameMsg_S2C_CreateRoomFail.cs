/*
 * Decodes the failure reply to room creation by reading a single string into m_strError. The base
 * constructor passes MSG_S2C_CreatingRoomFail, a message type name that differs from the class
 * name.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// m_strError is the key of the tips text to show.
    /// </summary>
    public class GameMsg_S2C_CreateRoomFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_CreateRoomFail()
            : base((int)GameMsgType.MSG_S2C_CreatingRoomFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateRoomFail();
        }
    }
}
