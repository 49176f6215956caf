/*
 * One friend row. It sets its text and button from the current vit type, and on click sends a
 * single-id give or accept request through LanternVitControl.
 */
using UnityEngine;
using LoveDance.Client.Network.Lantern;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Data.Tips;

public class LanternVit_FriendItem : DragpanelItem {
	[SerializeField] 
	private UILabel		m_LblInfo				= null;
	[SerializeField]
	private UIButton 	m_BtnGift				= null;
	[SerializeField]
	private UILabel		m_LblHaveSend			= null;
	
	private LanternVitControl m_Control;
	private uint	m_UserId;
	
	/// <summary>
	/// An unknown id or a null control only logs an error and leaves the row unchanged. In ACCEPT,
	/// the button always shows along with the once-get amount. In SEND, the button shows only while
	/// m_nGiveVitNum is 0; otherwise the already-sent label replaces it. In NONE, the text is
	/// cleared and the button is hidden.
	/// </summary>
	public void InitFriendItem(uint uid, LanternVitControl control)
	{
		LanternVitFriendInfo fInfo = LanternData.GetFriendInfoById(uid);
		if(null!= fInfo && null != control)
		{
			m_Control = control;
			m_UserId = uid;
			string tipsKey = null;
			bool bSendEnable = false;
			string userName = fInfo.m_UserName;
			switch(control.VitFriendType)
			{
				case ELanternVitType.LANTERN_VIT_ACCEPT:
					tipsKey = SystemTips.GetTipsContent("LanternVit_AcceptContent",new string[]{string.Empty,userName, LanternData.m_nOnceGetVitNum.ToString()});
					bSendEnable = true;
					break;
				
				case ELanternVitType.LANTERN_VIT_SEND:
					tipsKey = SystemTips.GetTipsContent("LanternVit_SendContent",new string[]{string.Empty,userName});
					bSendEnable = (0 == fInfo.m_nGiveVitNum);
					break;
				
				default:
					break;
			}
			
			m_LblInfo.text = tipsKey;
			
			m_BtnGift.gameObject.SetActive(bSendEnable);
			m_LblHaveSend.gameObject.SetActive(!bSendEnable);
	   }
		else
		{
			Debug.LogError("LanternGift_FriendItem,InitFriendItem,userInfo or control can not be null");
		}
	}
	
	/// <summary>
	/// The type is read at click time, so a row acts according to the current tab. A user id of 0
	/// is refused with a log entry.
	/// </summary>
	private void OnClickBtn()
	{
		if(null != m_Control)
		{
			if(0 < m_UserId)
			{
				List<uint> list = new List<uint>();
				list.Add(m_UserId);
				switch (m_Control.VitFriendType) {
				case ELanternVitType.LANTERN_VIT_ACCEPT:
					m_Control.OnAcceptVit(list);
					break;
				case ELanternVitType.LANTERN_VIT_SEND:
					m_Control.OnSendVit(list);
					break;
				default:
					break;
				}
			}
			else
			{
				Debug.LogError("LanternGift_FriendItem,AcceptCrystal,m_UserId can not be 0");
			}
			
		}
		else
		{
			Debug.LogError("LanternGift_FriendItem,OnClickBtn,m_Control can not be null");
		}
	}
}
