namespace LoveDance.Client.Logic.LuckDraw
{
    /// <summary>
    /// The walk of the wheel's light round the border cells of a rows by columns grid; the cells
    /// are numbered in walk order from 0, so a 4 by 5 grid has 14.
    /// </summary>
    public class DrawGridData
    {
        private int m_CellCount = 0;
        private int m_CurIndex = 0;

        public DrawGridData(int rows, int columns)
        {
            m_CellCount = 2 * (rows + columns) - 4;
        }

        /// <summary>
        /// Back to cell 0.
        /// </summary>
        public void ClearData()
        {
            m_CurIndex = 0;
        }

        /// <summary>
        /// Moves one cell on, from the last cell back to 0.
        /// </summary>
        public int GetNextStep()
        {
            m_CurIndex = (m_CurIndex + 1) % m_CellCount;
            return m_CurIndex;
        }
    }
}
