namespace LoveDance.Client.Data.Amusement
{
    /// <summary>
    /// One pose of the amusement room's pose table (AmusementMgr), with the clip each sex plays.
    /// </summary>
    public class AmusementPoseData
    {
        public int m_PoseID = 0;
        public string m_BoyAniName = string.Empty;
        public string m_GirlAniName = string.Empty;
    }
}
