namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// A line of a lantern story and the NPC who says it (0: the player).
    /// </summary>
    public class LanternStroyInfo
    {
        public byte m_NpcID = 0;
        public string m_StroyLine = string.Empty;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_NpcID = DataIn.GetByte();
            m_StroyLine = DataIn.GetPerfixString();
        }
    }
}
