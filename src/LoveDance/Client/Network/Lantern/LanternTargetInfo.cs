namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// A goal of a lantern stage: what it asks, how much was asked and reached, and whether it was met.
    /// </summary>
    public class LanternTargetInfo
    {
        public string m_TargetDes = string.Empty;
        public uint m_ScoreRequest = 0;
        public uint m_ScoreAchieve = 0;
        public bool m_IsAchieve = false;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_TargetDes = DataIn.GetPerfixString();
            m_ScoreRequest = DataIn.GetUInt();
            m_ScoreAchieve = DataIn.GetUInt();
            m_IsAchieve = DataIn.GetBool();
        }
    }
}
