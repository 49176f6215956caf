using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Puzzle
{
    /// <summary>
    /// One puzzle of the puzzle list the server sends (GameMsg_S2C_SyncPuzzleData). A piece is
    /// filled with the normal item; the special item fills the whole puzzle at once.
    /// </summary>
    public class PuzzleInfo
    {
        public int m_PuzzleID = 0;
        /// <summary>
        /// One PieceState byte per piece.
        /// </summary>
        public List<byte> m_PieceState = new List<byte>();
        public RewardItemElem m_NormalItem = new RewardItemElem();
        public RewardItemElem m_SpecialItem = new RewardItemElem();
        /// <summary>
        /// When the puzzle was completed (seconds since 1970); 0 or less while it is not.
        /// </summary>
        public int m_CompleteTime = 0;

        /// <summary>
        /// Id, the ushort count of pieces and a state byte each, normal item, special item,
        /// complete time.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_PuzzleID = DataIn.GetInt();
            m_PieceState.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                m_PieceState.Add(DataIn.GetByte());
            }
            m_NormalItem.doDecode(DataIn);
            m_SpecialItem.doDecode(DataIn);
            m_CompleteTime = DataIn.GetInt();
        }
    }
}
