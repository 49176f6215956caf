namespace LoveDance.Client.Network.Ranking
{
    /// <summary>
    /// The tab of a leaderboard's detail view; sent as a byte with each page request.
    /// </summary>
    public enum ERankingDetailType : byte
    {
        CurrentWeek,
        LastWeek,
        Active,
    }
}
