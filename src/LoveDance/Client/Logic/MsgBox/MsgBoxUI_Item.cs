using System.Collections.Generic;
using LoveDance.Client.Data.Tips;
using UnityEngine;

namespace LoveDance.Client.Logic.MsgBox
{
    /// <summary>
    /// One row of the message box's notices (a cell of MsgBoxUI_ItemList's UIDraggableGrid): what
    /// the notice says, whether it was read and when it came; a click offers the option list (open
    /// or ignore) beside the row. The text of a window notice is the tips text
    /// "MsgBox_&lt;UIFlag&gt;" with the notice's text, of a function notice "MsgBox_&lt;function&gt;",
    /// of a tip the tip's title.
    /// </summary>
    public class MsgBoxUI_Item : MonoBehaviour
    {
        [SerializeField]
        private UILabel m_LabelText;
        [SerializeField]
        private UILabel m_LabelTime;
        [SerializeField]
        private GameObject m_NewMark;

        private MsgBoxUI_OptionList m_OptionList = null;
        private MsgBoxInfo m_CurMsgBoxInfo = null;

        public MsgBoxInfo CurMsgBoxInfo
        {
            get { return m_CurMsgBoxInfo; }
        }

        private void OnCellCreate(List<object> attachData)
        {
            m_OptionList = (MsgBoxUI_OptionList)attachData[0];
        }

        private void OnCellShow(object refreshData)
        {
            m_CurMsgBoxInfo = (MsgBoxInfo)refreshData;
            if (m_CurMsgBoxInfo == null)
            {
                return;
            }
            if (m_CurMsgBoxInfo.m_UIFlag == LoveDance.Client.Common.UIFlag.UI_WndMsgEvent)
            {
                m_LabelText.text = m_CurMsgBoxInfo.m_strTxt;
            }
            else if (m_CurMsgBoxInfo.m_Type == MsgBoxInfoType.Function)
            {
                m_LabelText.text = SystemTips.GetTipsContent("MsgBox_" + m_CurMsgBoxInfo.m_strTxt);
            }
            else
            {
                m_LabelText.text = SystemTips.GetTipsContent("MsgBox_" + m_CurMsgBoxInfo.m_UIFlag, string.Empty, m_CurMsgBoxInfo.m_strTxt);
            }
            m_LabelTime.text = m_CurMsgBoxInfo.m_fRevTime.ToString("HH:mm");
            m_NewMark.SetActive(!m_CurMsgBoxInfo.m_bRead);
        }

        private void OnClick()
        {
            if (m_OptionList != null && m_CurMsgBoxInfo != null)
            {
                m_OptionList.Refresh(transform, this);
            }
        }
    }
}
