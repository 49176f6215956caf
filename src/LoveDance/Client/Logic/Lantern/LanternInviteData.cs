namespace LoveDance.Client.Logic.Lantern
{
    /// <summary>
    /// A friend's invitation to play a lantern stage together (UIFlag.UI_LanternInvite).
    /// </summary>
    public class LanternInviteData
    {
        public string m_ZoneName = string.Empty;
        public bool m_IsMainStage = false;
        public byte m_ZoneIndex = 0;
        public byte m_StageIndex = 0;
        public uint m_FriendId = 0;
        public string m_FriendName = string.Empty;
        public bool m_IsVIP = false;
        public ushort m_VIPLevel = 0;
    }
}
