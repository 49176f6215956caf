/*
 * Holds one round's ball types and an all-empty flag that starts true.
 */
using System.Collections.Generic;

public class TaiguRoundInfo
{
    public List<TaiguBallType> BallList = new List<TaiguBallType>();
    public bool m_bAllEmpty = true;
}
