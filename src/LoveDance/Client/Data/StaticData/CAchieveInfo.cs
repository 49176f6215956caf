namespace LoveDance.Client.Data.StaticData
{
    /// <summary>
    /// An achievement of res/Data/Achieve.txt: its name and icon sprite (the locked one adds "_1").
    /// </summary>
    public class CAchieveInfo
    {
        public ushort m_nID = 0;
        public string m_strName = string.Empty;
        public string m_strIcon = string.Empty;
    }
}
