/*
 * Server notice naming two people and a line number. It is read as two strings followed by an int,
 * so both strings must be fully consumed before the int is read.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// A wedding of two friends begins on line m_line (0-based).
    /// </summary>
    public class GameMsg_S2C_BlessingNotify : GameMsgBase
    {
        public string m_FirstPeople = string.Empty;
        public string m_SecondPeople = string.Empty;
        /// <summary>
        /// To show a 1-based number, add 1: a value of 2 means the third line.
        /// </summary>
        public int m_line = 0;

        public GameMsg_S2C_BlessingNotify()
            : base((int)GameMsgType.MSG_S2C_BlessingNotify)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FirstPeople = DataIn.GetPerfixString();
            m_SecondPeople = DataIn.GetPerfixString();
            m_line = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BlessingNotify();
        }
    }
}
