/*
 * Caches the puzzle data the server sends. SerializePuzzleData replaces the open flag, help text
 * and puzzle list, FillPuzzle marks one piece filled and updates the completion time, and
 * ClearPuzzleCache resets everything. Lookups scan the list linearly by puzzle id.
 */
using System.Collections.Generic;
using LoveDance.Client.Network.Puzzle;

namespace LoveDance.Client.Logic.Puzzle
{
    public class PuzzleData
    {
        public static bool           m_PuzzleOpen       = false;
        public static string         m_HelpTitle        = string.Empty;
        public static string         m_HelpContent      = string.Empty;
        public static List<PuzzleInfo> m_PuzzleList       = new List<PuzzleInfo>();

        public static void  SerializePuzzleData(GameMsg_S2C_SyncPuzzleData msg)
        {
            m_PuzzleOpen    = true;
            m_HelpTitle     = msg.m_HelpTitle;
            m_HelpContent   = msg.m_HelpContent;
            // The list from the message is stored by reference, not copied, so later changes
            // through FillPuzzle or ClearPuzzleCache act on that same list object.
            m_PuzzleList    = msg.m_PuzzleList;
        }

        public static void ClearPuzzleCache()
        {
            m_PuzzleOpen = false;
            m_HelpTitle = string.Empty;
            m_HelpContent = string.Empty;
            m_PuzzleList.Clear();
        }

        /// <summary>
        /// Scans the whole list without stopping at a match, so with duplicate ids the last one
        /// wins; returns null when none matches. Null entries are logged and skipped.
        /// </summary>
        public static PuzzleInfo GetPuzzleInfoByID(int puzzleId)
        {
            PuzzleInfo taskPuzzle = null;

            for (int i = m_PuzzleList.Count, index = 0; index < i; ++index)
            {
                PuzzleInfo puzzleInfo = m_PuzzleList[index];

                if (puzzleInfo != null)
                {
                    if (puzzleInfo.m_PuzzleID == puzzleId)
                    {
                        taskPuzzle = puzzleInfo;
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("PuzzleData GetPuzzleInfoByID failed.PuzzleInfo can not be null.");
                }
            }
            return taskPuzzle;
        }

        /// <summary>
        /// Every entry with a matching id gets the new completion time, even when pieceIndex is out
        /// of range. The piece state changes only for an index in 0..Count-1, e.g. index 4 with 4
        /// pieces is ignored.
        /// </summary>
        public static void FillPuzzle(int puzzleId, int pieceIndex, int completeTime)
        {
            for (int i = m_PuzzleList.Count, index = 0; index < i; ++index)
            {
                PuzzleInfo puzzleInfo = m_PuzzleList[index];

                if (puzzleInfo != null)
                {
                    if (puzzleInfo.m_PuzzleID == puzzleId)
                    {
                        puzzleInfo.m_CompleteTime = completeTime;
                        if (pieceIndex >= 0 && pieceIndex < puzzleInfo.m_PieceState.Count)
                        {
                            puzzleInfo.m_PieceState[pieceIndex] = (byte)PieceState.Fill;
                        }
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("PuzzleData FillPuzzle failed.PuzzleInfo can not be null.");
                }
            }
        }
    }
}
