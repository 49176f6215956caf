using LoveDance.Client.Network;

/// <summary>
/// The Christmas activity of the world: m_XmasActivityTime is the seconds until it starts (counted
/// down to 0 by MainLogic), 0 while it runs, below 0 once it is over. The activities' configuration
/// ("AllActivitiesConfig" of the role data) gives it as an int.
/// </summary>
public static class FestivalData
{
    public static float m_XmasActivityTime = -1f;

    public static void SerializeFesticalData(NetReadBuffer dataIn)
    {
        if (dataIn != null)
        {
            m_XmasActivityTime = dataIn.GetInt();
        }
    }

    public static void ClearFestivalDataCache()
    {
        m_XmasActivityTime = -1f;
    }

    /// <summary>
    /// Seconds as hours, minutes and seconds: 3725 gives "01:02:05".
    /// </summary>
    public static string GetTimeStr(int seconds)
    {
        return (seconds / 3600).ToString("D2") + ":" + (seconds / 60 % 60).ToString("D2") + ":" + (seconds % 60).ToString("D2");
    }
}
