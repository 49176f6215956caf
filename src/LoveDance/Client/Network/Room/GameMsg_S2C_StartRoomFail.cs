/*
 * Decodes the server's answer when starting a room fails: doDecode reads one string with
 * GetPerfixString into m_strError and always returns true, and CreateMsg hands out a fresh
 * instance to decode into.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// m_strError is the key of the tips text to show.
    /// </summary>
    public class GameMsg_S2C_StartRoomFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_StartRoomFail()
            : base((int)GameMsgType.MSG_S2C_StartRoomFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StartRoomFail();
        }
    }
}
