namespace LoveDance.Client.Logic.Friend
{
    /// <summary>
    /// The wait before the recommended friends may be asked for again, counted down by MainLogic.
    /// </summary>
    public static class FriendRecommendData
    {
        public static float m_RefreshCDTime = 0f;

        public static void UpdateCDTime(float deltaTime)
        {
            if (m_RefreshCDTime > 0f)
            {
                m_RefreshCDTime -= deltaTime;
                if (m_RefreshCDTime < 0f)
                {
                    m_RefreshCDTime = 0f;
                }
            }
        }

        public static void ClearFriendRecommendData()
        {
            m_RefreshCDTime = 0f;
        }
    }
}
