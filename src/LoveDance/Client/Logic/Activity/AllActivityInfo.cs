namespace LoveDance.Client.Logic.Activity
{
    /// <summary>
    /// An open activity as the activity centre lists it.
    /// </summary>
    public class AllActivityInfo
    {
        public byte m_ActivityType = 0;
        public int m_Weight = 0;
        public bool m_IsHot = false;
        public string m_HotPicName = string.Empty;
        public string m_PictureName = string.Empty;
    }
}
