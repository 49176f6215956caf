namespace LoveDance.Client.Logic.Activity
{
    /// <summary>
    /// What the activities need beyond their own info (GameMsg_S2C_GetExtraActivityInfoResult);
    /// m_HasSerialize once it has arrived.
    /// </summary>
    public static class ActivityExtraData
    {
        public static bool m_HasSerialize = false;
        public static int m_AmuseSceneID = 0;
    }
}
