namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// A zone of the lantern map in brief: its index, name, whether it is open and whether its story is still to be told.
    /// </summary>
    public class LanternInstanceZoneBriefInfo
    {
        public byte m_ZoneIndex = 0;
        public string m_ZoneName = string.Empty;
        public bool m_HasActivated = false;
        public bool m_HasStory = false;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_ZoneIndex = DataIn.GetByte();
            m_ZoneName = DataIn.GetPerfixString();
            m_HasActivated = DataIn.GetBool();
            m_HasStory = DataIn.GetBool();
        }
    }
}
