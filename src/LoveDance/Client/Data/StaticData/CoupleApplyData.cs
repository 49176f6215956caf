namespace LoveDance.Client.Data.StaticData
{
    /// <summary>
    /// The role a couple request goes to, handed to the couple request window.
    /// </summary>
    public class CoupleApplyData
    {
        public uint m_RoleId = 0;
        public string m_RoleName = string.Empty;
    }
}
