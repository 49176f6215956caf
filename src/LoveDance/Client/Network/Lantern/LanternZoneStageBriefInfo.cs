namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// A stage of a lantern zone as its list shows it: name, whether it is open, the stars gained,
    /// whether it has a story, the sweeps done and allowed, and where it sits on the zone map.
    /// </summary>
    public class LanternZoneStageBriefInfo
    {
        public byte m_StageIndex = 0;
        public string m_StageName = string.Empty;
        public bool m_IsActived = false;
        public byte m_StarGained = 0;
        public bool m_HasStory = false;
        public uint m_CurSweepCount = 0;
        public uint m_MaxSweepCount = 0;
        public float m_Pos_x = 0;
        public float m_Pos_y = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_StageIndex = DataIn.GetByte();
            m_StageName = DataIn.GetPerfixString();
            m_IsActived = DataIn.GetBool();
            m_StarGained = DataIn.GetByte();
            m_HasStory = DataIn.GetBool();
            m_CurSweepCount = DataIn.GetUInt();
            m_MaxSweepCount = DataIn.GetUInt();
            m_Pos_x = DataIn.GetFloat();
            m_Pos_y = DataIn.GetFloat();
        }
    }
}
