namespace LoveDance.Client.Network.Puzzle
{
    /// <summary>
    /// A piece was filled; m_CompleteTime is set once the whole puzzle is (seconds since 1970).
    /// </summary>
    public class GameMsg_S2C_FillPuzzleSuc : GameMsgBase
    {
        public const GameMsgType Type = GameMsgType.MSG_S2C_FillPuzzleSuc;

        public int m_PuzzleID = 0;
        public int m_PieceIndex = 0;
        public int m_CompleteTime = 0;

        public GameMsg_S2C_FillPuzzleSuc()
            : base((int)Type)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PuzzleID = DataIn.GetInt();
            m_PieceIndex = DataIn.GetInt();
            m_CompleteTime = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FillPuzzleSuc();
        }
    }
}
