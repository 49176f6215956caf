/*
 * Server message with the puzzle help title and body, then a ushort count and that many PuzzleInfo
 * entries. Each entry decodes its own fields from the same buffer.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic.Puzzle;

namespace LoveDance.Client.Network.Puzzle
{
    /// <summary>
    /// The puzzle activity: its help text and the puzzles.
    /// </summary>
    public class GameMsg_S2C_SyncPuzzleData : GameMsgBase
    {
        /// <summary>
        /// Public constant that the constructor passes to the base; other code can read it without
        /// an instance.
        /// </summary>
        public const GameMsgType Type = GameMsgType.MSG_S2C_GetPuzzleInfoSuc;

        public string m_HelpTitle = string.Empty;
        public string m_HelpContent = string.Empty;
        public List<PuzzleInfo> m_PuzzleList = new List<PuzzleInfo>();

        public GameMsg_S2C_SyncPuzzleData()
            : base((int)Type)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_HelpTitle = DataIn.GetPerfixString();
            m_HelpContent = DataIn.GetPerfixString();
            // Cleared before filling so a reused instance holds only this message's puzzles.
            m_PuzzleList.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                PuzzleInfo info = new PuzzleInfo();
                info.doDecode(DataIn);
                m_PuzzleList.Add(info);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncPuzzleData();
        }
    }
}
