using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Medal
{
    /// <summary>
    /// A medal as the server describes it (GameMsg_S2C_GetMedalInfo): its kind (MedalKindEnum), name,
    /// icon and text; m_bHasGet once the player got it.
    /// </summary>
    public class MedalInfo
    {
        public int m_nMedalId = 0;
        public int m_nType = 0;
        public string m_strName = string.Empty;
        public string m_strIcon = string.Empty;
        public string m_strDescription = string.Empty;
        public bool m_bHasGet = false;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nMedalId = DataIn.GetInt();
            m_nType = DataIn.GetInt();
            m_strName = DataIn.GetPerfixString();
            m_strIcon = DataIn.GetPerfixString();
            m_strDescription = DataIn.GetPerfixString();
            m_bHasGet = DataIn.GetBool();
        }
    }
}
