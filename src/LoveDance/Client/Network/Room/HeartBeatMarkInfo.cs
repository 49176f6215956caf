/*
 * Reads one entry of a heart-beat mark list from a buffer its caller passes in: a team byte, then
 * the two ints in the order the fields are declared.
 */
namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// A heart-beat team's heart value and score.
    /// </summary>
    public class HeartBeatMarkInfo
    {
        public byte m_HeartBeatTeam = 0;
        public int m_HeartBeatMark = 0;
        public int m_HeartBeatTeamMark = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_HeartBeatTeam = DataIn.GetByte();
            m_HeartBeatMark = DataIn.GetInt();
            m_HeartBeatTeamMark = DataIn.GetInt();
        }
    }
}
