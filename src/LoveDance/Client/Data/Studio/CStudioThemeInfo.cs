namespace LoveDance.Client.Data.Studio
{
    /// <summary>
    /// One studio theme (StudioInfoMgr); the theme id is the StudioType value, or a special
    /// theme's StudioThemeTableIndex.
    /// </summary>
    public class CStudioThemeInfo
    {
        public uint m_nThemeID = 0;
        public int m_RequiredLevel = 0;
        /// <summary>
        /// Studio cards used up to open the studio; 0 opens it without asking.
        /// </summary>
        public ushort m_nRequiredItemCount = 0;
        /// <summary>
        /// Studio cards used up to renew it; 0 renews it without asking.
        /// </summary>
        public ushort m_nRenewRequirtedItemCount = 0;
        public int m_MaxPlayerCount = 0;
    }
}
