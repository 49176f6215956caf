namespace LoveDance.Client.Data.Lantern
{
    /// <summary>
    /// An NPC of the lantern stories: its name and sex (1: male).
    /// </summary>
    public class LanternNpcData
    {
        public byte m_NpcID = 0;
        public string m_NpcName = string.Empty;
        public byte m_NpcSex = 0;
    }
}
