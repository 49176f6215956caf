namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// A dancer's score at the end of a lantern stage; position 0 is the player, 1 its partner.
    /// </summary>
    public class LanternStageEndInfo
    {
        public byte m_Pos = 0;
        public string m_Name = string.Empty;
        public uint m_Score = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_Pos = DataIn.GetByte();
            m_Name = DataIn.GetPerfixString();
            m_Score = DataIn.GetUInt();
        }
    }
}
