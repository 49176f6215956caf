/*
 * Runs the friend vit panel: it sends give and accept requests to the server, refreshes the friend
 * grid and labels when results come back, and shows failure tips. m_VitFriendType is the shared
 * state. NONE means the grid is slid out of view. SEND or ACCEPT chooses which id list
 * LanternVit_FriendGrid pages through, which title and button texts appear, and which request the
 * buttons send. Clicking the vit icon slides the grid in or out with iTween and turns the blocking
 * collider on or off. The pending-accept count from LanternData.AlertCount appears on the swinging
 * icon while the panel is closed, and on a separate notice while it is open.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Common;

public class LanternVitControl : MonoBehaviour {

	[SerializeField]
	private LanternControl			m_LanternControl			= null;
	[SerializeField]
	private	LanternVit_FriendGrid	m_VitFriendGird				= null;
	[SerializeField]
	private UILabel					m_LblTitle					= null;
	[SerializeField]
	private	UILabel					m_LblAllBtn					= null;
	[SerializeField]
	private UIImageButton			m_BtnAll					= null;
	[SerializeField]
	private GameObject				m_GoAcceptNotice			= null;
	[SerializeField]
	private UILabel					m_LblAcceptNotice			= null;
	[SerializeField]
	private SwingAnimation_Control	m_VitIconAniCtrl			= null;
	[SerializeField]
	private Transform				m_VitGridInPos				= null;
	[SerializeField]
	private Transform				m_VitGridOutPos				= null;
	/// <summary>
	/// Duration handed to iTween.MoveTo whenever the grid slides between m_VitGridInPos and
	/// m_VitGridOutPos.
	/// </summary>
	[SerializeField]
	private int						m_VitGirdToggleTime			= 0;
	[SerializeField]
	private UICheckboxExtern		m_BtnSend					= null;
	/// <summary>
	/// Collider turned on only while the grid is slid in, and turned off on init, close and
	/// toggle-out.
	/// </summary>
	[SerializeField]
	private BoxCollider				m_Blocking					= null;

    /// <summary>
    /// Read by LanternVit_FriendGrid and each LanternVit_FriendItem at request or click time, so it
    /// must be set before the grid is asked to rebuild.
    /// </summary>
    private ELanternVitType			m_VitFriendType				= ELanternVitType.LANTERN_VIT_NONE;
	public ELanternVitType VitFriendType{ get{ return m_VitFriendType; } }
    /// <summary>
    /// Puts the panel into its closed state without animation: the type becomes NONE and the grid
    /// snaps to the out position. RefreshAcceptCount comes last because it reads the type that
    /// ResetControl has just set.
    /// </summary>
    public void InitControl()
    {
		m_Blocking.gameObject.SetActive(false);
		ResetControl();
		GlobalFunc.SetFont(gameObject);
		RefreshAcceptCount();
    }

	/// <summary>
	/// A null list sends nothing, but an empty list is still sent. After sending, a wait is started
	/// on the give-result message type.
	/// </summary>
	public void OnSendVit(List<uint> sendIdList)
	{
		if(null != sendIdList)
		{
			GameMsg_C2S_GiveVitToFriend sendMsg = new GameMsg_C2S_GiveVitToFriend();
			sendMsg.m_SendIdList = sendIdList;
			NetworkMgr.SendMsg(sendMsg);
			MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GiveVitToFriendResult);
		}
	}

	public void OnAcceptVit(List<uint> acceptIdList)
	{
		if(null != acceptIdList)
		{
			GameMsg_C2S_GetVitFromFrined sendMsg = new GameMsg_C2S_GetVitFromFrined();
			sendMsg.m_AcceptIdList = acceptIdList;
			NetworkMgr.SendMsg(sendMsg);
			MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetVitFromFrined);
		}
	}

	/// <summary>
	/// The grid is rebuilt before any tip appears, so rows reflect the server's state even when
	/// only some sends failed. With 3 failures, the multi text gets "3" as its second argument,
	/// after an empty first one. Exactly one failure uses the single text.
	/// </summary>
	public void OnGiveVitToFriendResult(List<uint> sendFailIdList)
	{
		RefreshFriendList();
		if(null!= sendFailIdList && 0 < sendFailIdList.Count)
		{
			int failCount = sendFailIdList.Count;
			string tipsContent = null;
			if(1 < failCount)
			{
				tipsContent = SystemTips.GetTipsContent("LanternZone_VitSendFailMulti", new string[]{string.Empty, failCount.ToString()});
			}
			else
			{
				tipsContent = SystemTips.GetTipsContent("LanternZone_VitSendFail");
			}
			TipsBoxMgr.ShowOKTipsBox(tipsContent);
		}
		
	}

	/// <summary>
	/// Codes are checked in a fixed order, so if both LIMIT_MAX and STORAGE_MAX appear, only the
	/// limit tip shows. A failure holding none of the three codes leaves tipsContent empty, and
	/// that empty text is still passed to ShowOKTipsBox.
	/// </summary>
	public void OnGetVitFromFrined(Dictionary<uint, ushort> acceptFailIdDic)
	{
		RefreshFriendList();
		RefreshAcceptCount();
		if(null != acceptFailIdDic && 0 < acceptFailIdDic.Count)
		{
			string tipsContent = string.Empty;
			if(acceptFailIdDic.ContainsValue((ushort)ENetResultCode.NET_RESULT_LIMIT_MAX))
			{
				tipsContent = SystemTips.GetTipsContent("LanternZone_VitAcceptFailMax");
			}
			else if(acceptFailIdDic.ContainsValue((ushort)ENetResultCode.NET_RESULT_STORAGE_MAX))
			{
				tipsContent = SystemTips.GetTipsContent("LanternZone_VitAcceptFailFull");
			}
			else if(acceptFailIdDic.ContainsValue((ushort)ENetResultCode.NET_RESULT_VIT_NOT_ENOUGH))
			{
				tipsContent = SystemTips.GetTipsContent("LanternZone_VitAcceptFailNoVit");
			}
			TipsBoxMgr.ShowOKTipsBox(tipsContent);
		}
	}

	private void ResetControl()
	{
		m_VitFriendType = ELanternVitType.LANTERN_VIT_NONE;
		m_VitFriendGird.transform.localPosition = m_VitGridOutPos.localPosition;
	}

	/// <summary>
	/// For example, AlertCount 4 with the type at NONE shows "4" on the swinging icon. The same
	/// count with SEND or ACCEPT puts "4" on the notice and stops the swing. A count of 0 hides
	/// both.
	/// </summary>
	private void RefreshAcceptCount()
	{
		int count = LanternData.AlertCount;
		if(0 < count)
		{
			if(ELanternVitType.LANTERN_VIT_NONE == m_VitFriendType)
			{
				ShowVitAni(count);
				HideAcceptNotice();
			}
			else
			{
				ShowAcceptNotice(count);
				HideVitAni();
			}
		}
		else
		{
			HideAcceptNotice();
			HideVitAni();
		}
	}

	/// <summary>
	/// Keeps the current type but reruns the labels and forces a rebuild (bViolent true), so lists
	/// changed by a send or accept are fetched again.
	/// </summary>
	private void RefreshFriendList()
	{
		RefreshState(m_VitFriendType);
		m_VitFriendGird.ResetFilter(m_VitFriendType, true);
	}

	private void RefreshState(ELanternVitType type)
	{
		m_VitFriendType = type;
		RefreshLbls();
	}

	/// <summary>
	/// In NONE, both texts stay empty and the all button is disabled. In ACCEPT, a daily max of 10
	/// with 3 already taken gives "7" and "10". Once the taken count reaches the max, the full text
	/// is used instead.
	/// </summary>
	private void RefreshLbls()
	{
		string topStr = string.Empty;
		string allStr = string.Empty;
		bool	bAllEnable = false;
		string	resetTime = (LanternData.m_nGiveGetVitResetTime / 3600).ToString();
		switch (m_VitFriendType) {
		case ELanternVitType.LANTERN_VIT_ACCEPT:
			if(LanternData.m_nDailyMaxGetVitNum > LanternData.m_nGetVitNum)
			{
				string totleCount = LanternData.m_nDailyMaxGetVitNum.ToString();
				string yetcount = (LanternData.m_nDailyMaxGetVitNum - LanternData.m_nGetVitNum).ToString();
				topStr = SystemTips.GetTipsContent("LanternVit_TitleAccept", new string[]{string.Empty, yetcount, totleCount, resetTime});
			}
			else
			{
				topStr = SystemTips.GetTipsContent("LanternVit_TitleAcceptFull");
			}
			bAllEnable = (0 < LanternData.AlertCount);
			allStr = SystemTips.GetTipsContent("LanternVit_AllAccept");
			break;
		case ELanternVitType.LANTERN_VIT_SEND:
			topStr = SystemTips.GetTipsContent("LanternVit_TitleSend", new string[]{string.Empty, resetTime});
			allStr = SystemTips.GetTipsContent("LanternVit_AllSend");
			bAllEnable = (0 != LanternData.m_SendIdCount);
			break;
		default:
			break;
		}
		m_LblTitle.text = topStr;
		m_LblAllBtn.text = allStr;
		m_BtnAll.isEnabled = bAllEnable;
	}

	private void ShowAcceptNotice(int count)
	{
		m_LblAcceptNotice.text = count.ToString();
		m_GoAcceptNotice.SetActive(true);
	}

	private void HideAcceptNotice(){ m_GoAcceptNotice.SetActive(false); }


	private void ShowVitAni(int count)
	{
		m_VitIconAniCtrl.ShowTipLabel(count.ToString());
		m_VitIconAniCtrl.PlaySwingAni();
	}
	
	private void HideVitAni()
	{
		m_VitIconAniCtrl.HideTipLabel();
		m_VitIconAniCtrl.StopSwingAni();
	}

	/// <summary>
	/// Acts only on ShowItems, which holds the ids of the page currently shown, not the whole list.
	/// </summary>
	private void OnClickAll()
	{
		List<uint> list = m_VitFriendGird.ShowItems;
		switch (m_VitFriendType) {
		case ELanternVitType.LANTERN_VIT_ACCEPT:
			OnAcceptVit(list);
			break;

		case ELanternVitType.LANTERN_VIT_SEND:
			OnSendVit(list);
			break;

		default:
			break;
		}
	}



	/// <summary>
	/// When the grid is open, this closes it. When it is closed, this opens it on the send tab and
	/// forces a send-list rebuild. The badge is refreshed afterwards so it moves between the icon
	/// and the notice to match the new type.
	/// </summary>
	private void OnClickVitIcon()
	{
		Vector3 toPos = Vector3.zero;
		if(ELanternVitType.LANTERN_VIT_NONE != m_VitFriendType)
		{
			m_Blocking.gameObject.SetActive(false);
			RefreshState(ELanternVitType.LANTERN_VIT_NONE);
			toPos = m_VitGridOutPos.position;
		}
		else
		{
			m_Blocking.gameObject.SetActive(true);
			RefreshState(ELanternVitType.LANTERN_VIT_SEND);
			toPos = m_VitGridInPos.position;
			m_BtnSend.CheckedInstantly = true;
			m_VitFriendGird.ResetFilter(ELanternVitType.LANTERN_VIT_SEND, true);
		}
		iTween.MoveTo(m_VitFriendGird.gameObject, toPos, m_VitGirdToggleTime);
		RefreshAcceptCount();
	}

	/// <summary>
	/// The type is set before ResetFilter because the grid reads VitFriendType while rebuilding.
	/// Since bViolent is false, clicking the tab that is already active does not rebuild.
	/// </summary>
	private void OnClickShowAccept()
	{
		RefreshState(ELanternVitType.LANTERN_VIT_ACCEPT);
		m_VitFriendGird.ResetFilter(ELanternVitType.LANTERN_VIT_ACCEPT, false);
	}
	
	private void OnClickShowSend()
	{
		RefreshState(ELanternVitType.LANTERN_VIT_SEND);
		m_VitFriendGird.ResetFilter(ELanternVitType.LANTERN_VIT_SEND, false);
	}

	/// <summary>
	/// Same slide-out as the icon's closing path, but the send checkbox and the grid filter are
	/// left as they are.
	/// </summary>
	private void OnClickClose()
	{
		m_Blocking.gameObject.SetActive(false);
		RefreshState(ELanternVitType.LANTERN_VIT_NONE);
		Vector3 toPos = m_VitGridOutPos.position;
		iTween.MoveTo(m_VitFriendGird.gameObject, toPos, m_VitGirdToggleTime);
		RefreshAcceptCount();
	}
}
