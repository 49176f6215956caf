/*
 * Decodes the server's refusal to let the role into a wedding room. A single GetPerfixString
 * string goes into m_Error, and CreateMsg returns a new undecoded instance.
 */
namespace LoveDance.Client.Network.Wedding
{
    /// <summary>
    /// m_Error is the tips key to show.
    /// </summary>
    public class GameMsg_S2C_EnterWeddingRoomFail : GameMsgBase
    {
        public string m_Error = string.Empty;

        public GameMsg_S2C_EnterWeddingRoomFail()
            : base((int)GameMsgType.MSG_S2C_EnterWeddingRoomFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // m_Error remains empty until this read.
            m_Error = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterWeddingRoomFail();
        }
    }
}
