/*
 * Reads one studio NPC from a caller's buffer (a name, sex and skin bytes, then eleven cloth-part
 * strings) and can turn the first three into a BriefAttr. The appearance strings are read, but
 * GetBriefAttr does not copy them.
 */
namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// An NPC of the studio: its name, sex and skin, and the resource name of each cloth part.
    /// </summary>
    public class StudioMsgNPCInfo
    {
        public string m_strName = string.Empty;
        public byte m_nSex = 0;
        public byte m_nSkin = 0;
        public string m_strFace = string.Empty;
        public string m_strHair = string.Empty;
        public string m_strCloth = string.Empty;
        public string m_strGloves = string.Empty;
        public string m_strHeadwear = string.Empty;
        public string m_strRighthand = string.Empty;
        public string m_strLefthand = string.Empty;
        public string m_strShoes = string.Empty;
        public string m_strShoulders = string.Empty;
        public string m_strSuit = string.Empty;
        public string m_strLeg = string.Empty;

        /// <summary>
        /// Builds a new BriefAttr from name, sex and skin only; m_bIsBoy is true just when m_nSex
        /// is 1, so 0 or 2 both give false.
        /// </summary>
        public BriefAttr GetBriefAttr()
        {
            BriefAttr briefAttr = new BriefAttr();
            briefAttr.m_strRoleName = m_strName;
            briefAttr.m_bIsBoy = m_nSex == 1;
            briefAttr.m_nSkinColor = m_nSkin;

            return briefAttr;
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_strName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nSkin = DataIn.GetByte();
            // The eleven cloth strings must stay in this order, face through leg, since each
            // GetPerfixString continues from where the last read stopped.
            m_strFace = DataIn.GetPerfixString();
            m_strHair = DataIn.GetPerfixString();
            m_strCloth = DataIn.GetPerfixString();
            m_strGloves = DataIn.GetPerfixString();
            m_strHeadwear = DataIn.GetPerfixString();
            m_strRighthand = DataIn.GetPerfixString();
            m_strLefthand = DataIn.GetPerfixString();
            m_strShoes = DataIn.GetPerfixString();
            m_strShoulders = DataIn.GetPerfixString();
            m_strSuit = DataIn.GetPerfixString();
            m_strLeg = DataIn.GetPerfixString();
        }
    }
}
