using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Share
{
    /// <summary>
    /// The share activity's texts, and the action name the share photo is taken with.
    /// </summary>
    public class CMallShareActivity
    {
        public string m_strTitle = string.Empty;
        public string m_strContent = string.Empty;
        public string m_strActionName = string.Empty;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_strTitle = DataIn.GetPerfixString();
            m_strContent = DataIn.GetPerfixString();
            m_strActionName = DataIn.GetPerfixString();
        }
    }
}
