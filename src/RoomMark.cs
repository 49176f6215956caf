using System.Collections.Generic;
using LoveDance.Client.Common;

/// <summary>
/// A dancer's marks in a song: the mark of each round as it comes and, at the end, the place,
/// grade, experience and hit counts the server gives.
/// </summary>
public class RoomMark
{
    public byte Place = 0;
    public RoomDanceGrade Grade = RoomDanceGrade.None;
    public uint Mark = 0;
    public uint Exp = 0;
    public ushort Perfect = 0;
    public ushort Cool = 0;
    public ushort Good = 0;
    public ushort Bad = 0;
    public ushort Miss = 0;
    public ushort Special = 0;

    private Dictionary<int, uint> m_RoundMark = new Dictionary<int, uint>();

    /// <summary>
    /// A round's mark replaces any earlier one of the same round; Mark is the sum of all rounds.
    /// </summary>
    public void ObtainMark(int round, uint mark)
    {
        m_RoundMark[round] = mark;
        uint total = 0;
        foreach (uint roundMark in m_RoundMark.Values)
        {
            total += roundMark;
        }
        Mark = total;
    }

    public void Clear()
    {
        m_RoundMark.Clear();
        Place = 0;
        Grade = RoomDanceGrade.None;
        Mark = 0;
        Exp = 0;
        Perfect = 0;
        Cool = 0;
        Good = 0;
        Bad = 0;
        Miss = 0;
        Special = 0;
    }
}
