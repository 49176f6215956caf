namespace LoveDance.Client.Network.DanceGroupChallenge
{
    /// <summary>
    /// A stage of the dance group challenge as the stage list shows it: its index and the atlas and
    /// sprite of its picture.
    /// </summary>
    public class ChallengeStoreyBaseInfo
    {
        public int m_nStoreyIndex = 0;
        public string m_strStoreyAtlasName = string.Empty;
        public string m_strStoreyIconName = string.Empty;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nStoreyIndex = DataIn.GetInt();
            m_strStoreyAtlasName = DataIn.GetPerfixString();
            m_strStoreyIconName = DataIn.GetPerfixString();
        }
    }
}
