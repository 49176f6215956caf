/*
 * Drives the dance group hall window. It requests pages of groups from the server, caches the
 * replies through DanceGroupHallData and feeds them to the scrolling list. It also handles the
 * find, apply, cancel-apply and create actions. Each user action sends a client message and starts
 * MsgWaitControl waiting on the matching reply type. The handlers registered in Start process
 * those replies, update cached apply flags and the shared DanceGroupHallData.m_ApplyCount, then
 * refresh the grid and the remaining-apply label. m_GroupId is the selected group that show-info,
 * apply and cancel act on, so a list click, a cache hit on find, or a simple-info reply must set
 * it first.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.DanceGroup;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroup;
using LoveDance.Utils;
using UnityEngine;

public class DanceGroupHallUI_Control : UIWnd
{
	[SerializeField]
	private DanceGroupHallUI_DanceGroupList m_DanceGroupList;

	[SerializeField]
	private DanceGroupHallUI_Create m_CreateUI;

	[SerializeField]
	private DanceGroupHallUI_OptionList m_OptionList;

	[SerializeField]
	private UILabel m_ApplyCountRemind;

	[SerializeField]
	private UIInput m_DanceGroupId;

	[SerializeField]
	private UIImageButton m_CreateBtn;

	[SerializeField]
	private UIImageButton m_MyGroupBtn;

	private uint m_GroupId;
    /// <summary>
    /// Set when the ID input gains focus. Update watches it to detect the moment focus leaves.
    /// </summary>
    private bool m_InputGroupId = false;

	/// <summary>
	/// Records which window opened the hall, taken from the show data. It decides whether Back
	/// leaves the world building or just hides this window.
	/// </summary>
	private UIFlag m_UIFrom = UIFlag.None;

	public override void OnShowWnd(WndData wndData)
	{
		// ExData is applied only when present, so a show without it keeps the previous m_UIFrom.
		// The create panel and option popup are hidden before InitHallInfo requests the first
		// page.
		if (wndData.ExData != null)
		{
			m_UIFrom = (UIFlag)wndData.ExData;
		}
        m_CreateUI.gameObject.SetActive(false);
		m_OptionList.HideObject();
		InitHallInfo();
		base.OnShowWnd(wndData);
	}

	/// <summary>
	/// begin is zero-based and is sent one-based: begin 0 asks for entries from index 1. Every
	/// request asks for 50 entries.
	/// </summary>
	public void RequestGetGroupList(int begin)
	{
		GameMsg_C2S_GetDanceGroupInfoList msg = new GameMsg_C2S_GetDanceGroupInfoList();
		msg.m_nBeginIndex = (uint)(begin + 1);
		msg.m_nCount = 50;
		NetworkMgr.SendMsg(msg);
		MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SendDanceGroupInfoList);
	}

	/// <summary>
	/// Opens the info window only when the selected group is already in the hall cache; otherwise
	/// nothing happens.
	/// </summary>
	public void RequestShowInfo()
	{
		DanceGroupInfo tmpInfo = DanceGroupHallData.GetDanceGroupInfoById(m_GroupId);
		if (tmpInfo != null)
		{
			UIMgr.ShowUISync(UIFlag.UI_DanceGroupInfo, tmpInfo);
		}
	}

	/// <summary>
	/// The daily quest event is broadcast when the request is sent, before the server result is
	/// known. DONT_REQUIRE_LISTENER lets the broadcast go out even when nothing is subscribed.
	/// </summary>
	public void RequestJoinIn()
	{
		GameMsg_C2S_RequestEnterDanceGroup msg = new GameMsg_C2S_RequestEnterDanceGroup();
		msg.m_nGroupID = m_GroupId;
		NetworkMgr.SendMsg(msg);
        Messenger<uint>.Broadcast(DailyQuestType.QuestFunction.ToString(),
                                  (uint)DailyQuestFunction.HAS_INTO_TEAM,
                                  MessengerMode.DONT_REQUIRE_LISTENER);
		MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_RequestEnterDanceGroupResult);
	}

	public void RequestCancelJoinIn()
	{
		GameMsg_C2S_CancelRequestEnterDanceGroup msg = new GameMsg_C2S_CancelRequestEnterDanceGroup();
		msg.m_nGroupID = m_GroupId;
		NetworkMgr.SendMsg(msg);
		MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_CancelRequestEnterDanceGroupResult);
	}

	/// <summary>
	/// As with applying, the quest event is broadcast at send time rather than on a successful
	/// result.
	/// </summary>
	public void RequestCreateDanceGroup(string danceGroupName, string danceGroupIntro, ushort logo)
	{
		GameMsg_C2S_CreateDanceGroup msg = new GameMsg_C2S_CreateDanceGroup();
		msg.m_strGroupName = danceGroupName;
        msg.m_nGroupLogo = (ushort)logo;
		msg.m_GroupIntro = danceGroupIntro;
		NetworkMgr.SendMsg(msg);
		Messenger<uint>.Broadcast(DailyQuestType.QuestFunction.ToString(),
		                          (uint)DailyQuestFunction.HAS_INTO_TEAM,
		                          MessengerMode.DONT_REQUIRE_LISTENER);
		MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_CreateDanceGroupResult);
	}

	/// <summary>
	/// Kick-out and group-closed notifications share DanceGroupRemoved, because both only need the
	/// label and buttons refreshed.
	/// </summary>
	void Start()
	{
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SendDanceGroupInfoList, OnGetDanceGroupList);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetDanceGroupInfoResult, OnGetGroupInfoRes);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestEnterDanceGroupResult, OnGetApplyResult);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_CancelRequestEnterDanceGroupResult, OnGetCancelApplyResult);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_CreateDanceGroupResult, OnGetCreateDanceGroupRes);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo, GetSimpleGroupInfo);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestEnterDanceGroupSuccess, EnterDanceGroup);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ExitDanceGroupResult, QuitDanceGroup);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_KickOutOfDanceGroupNotify, DanceGroupRemoved);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_DanceGroupClosedNotify, DanceGroupRemoved);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SendMyDanceGroup, GetMyDanceGroup);
		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_DanceGroupBeRefuseRefresh, BeRefuseFreshGroupInfo);
		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_OtherPlayerInfo, OnGetOtherPlayerInfo);
	}

    /// <summary>
    /// Runs OnFinishInput once per editing session: the flag set by OnStartInput is cleared on the
    /// first frame the ID input is no longer selected.
    /// </summary>
    void Update()
    {
        if (m_InputGroupId && !m_DanceGroupId.selected)
        {
            m_InputGroupId = false;
            OnFinishInput();
        }
    }

	/// <summary>
	/// Clears the selection and search text, then requests the first page starting at 0.
	/// </summary>
	void InitHallInfo()
	{
		m_GroupId = 0;
		m_DanceGroupId.text = string.Empty;
		RefreshInfo();
		RequestGetGroupList(0);
	}

	/// <summary>
	/// The group ID is recorded before the option popup opens, so the popup's actions target this
	/// group.
	/// </summary>
	void OnClickDanceGroupItem(GameObject go)
	{
		if (go != null)
		{
			DanceGroupHallUI_DanceGroupItem tmpItem = go.GetComponent<DanceGroupHallUI_DanceGroupItem>();
			if (tmpItem != null)
			{
				m_GroupId = tmpItem.m_DanceGroupInfo.m_nGroupID;
				m_OptionList.ShowOptionList(tmpItem.transform, OptionListType.DanceGroupHallOption, tmpItem.m_DanceGroupInfo);
			}
		}
	}

	void OnStartInput()
	{
		m_InputGroupId = true;
	}

	void OnFinishInput()
	{
		uint id = 0;
		// TryParse returns true on success, so the text is cleared only when it is not a valid
		// uint: "12a", "-3" or anything above 4294967295 all empty the field.
		bool err = uint.TryParse(m_DanceGroupId.text, out id);
		if (!err)
		{
			m_DanceGroupId.text = string.Empty;
		}
	}

	/// <summary>
	/// Looks in the hall cache first and opens the info window directly on a hit; otherwise it asks
	/// the server by ID. If the conversion throws, the warning is logged and id stays 0, which is
	/// then looked up like any other ID.
	/// </summary>
	void OnClickFindBtn()
	{
		if (!string.IsNullOrEmpty(m_DanceGroupId.text))
		{
			uint id = 0;
			try
			{
				id = System.Convert.ToUInt32(m_DanceGroupId.text);
			}
			catch (System.FormatException ex)
			{
				UnityEngine.Debug.LogWarning("Pleas input number! " + ex.ToString());
			}
			catch (System.Exception ex)
			{
                UnityEngine.Debug.LogWarning(ex.ToString());
			}
			var info = DanceGroupHallData.GetDanceGroupInfoById(id);
			if (info != null)
			{
				m_GroupId = info.m_nGroupID;
				UIMgr.ShowUISync(UIFlag.UI_DanceGroupInfo, info);
			}
			else
			{
				GameMsg_C2S_GetDanceGroupInfo msg = new GameMsg_C2S_GetDanceGroupInfo();
				msg.m_nGroupID = id;
				NetworkMgr.SendMsg(msg);
			}
		}
	}
	/// <summary>
	/// InitCreate resets the form every time, so a reopened panel starts empty with the default
	/// logo.
	/// </summary>
	void OnClickCreateBtn()
	{
        m_CreateUI.gameObject.SetActive(true);
		m_CreateUI.InitCreate();
	}

	void OnClickMyGroupBtn()
	{
		UIMgr.ShowUISync(UIFlag.UI_MyDanceGroup, null);
	}

	/// <summary>
	/// Resetting mHasInit makes the next list reply rebuild the grid instead of re-filling it, and
	/// dropping the cache makes a reopened hall fetch fresh pages. When the hall was opened from
	/// the world scene, it closes by leaving the building and m_UIFrom is kept; otherwise the
	/// window is hidden and m_UIFrom is reset.
	/// </summary>
	void OnClickBackBtn()
	{
		m_DanceGroupList.mHasInit = false;
		DanceGroupHallData.ClearDanceGroupHallCache();
		if (m_UIFrom == UIFlag.UI_World)
		{
			if (CSceneBehaviour.Current != null)
			{
				WorldScene tempWorldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
				if (tempWorldScene != null)
				{
					tempWorldScene.LeaveBuilding(UIID);
				}
			}
		}
		else
		{
			UIMgr.HideUI(UIID);
			m_UIFrom = UIFlag.None;
		}
	}

	void OnGetOtherPlayerInfo(GameMsgBase msg)
	{
		GlobalFunc.GetOtherPlayerInfo(msg);
	}

	/// <summary>
	/// Stores the page and refreshes the label. It then builds the grid for the first reply after
	/// Back has reset mHasInit, and re-fills the grid for later replies.
	/// </summary>
	void OnGetDanceGroupList(GameMsgBase msg)
	{
		GameMsg_S2C_SendDanceGroupInfoList tmpMsg = (GameMsg_S2C_SendDanceGroupInfoList)msg;
		DanceGroupHallData.AddDanceGroupInfoList(tmpMsg);
		RefreshInfo();
		if (m_DanceGroupList.mHasInit)
		{
			m_DanceGroupList.AddDanceGroupList();
		}
		else
		{
			m_DanceGroupList.InitDanceGroupList();
		}
	}

	/// <summary>
	/// Any nonzero result shows the not-found tip; a zero result needs nothing here.
	/// </summary>
	void OnGetGroupInfoRes(GameMsgBase msg)
	{
		GameMsg_S2C_GetDanceGroupInfoResult tmpMsg = (GameMsg_S2C_GetDanceGroupInfoResult)msg;
		if (tmpMsg.m_nResult != 0)
		{
			string tips = SystemTips.GetTipsContent("DanceGroup_FindNone");
			TipsBoxMgr.ShowOKTipsBox(tips);
		}
	}

	/// <summary>
	/// On success the cached group is flagged as requested, and the count rises only while it is
	/// below 5. The label then shows 5 minus the count. On failure a cooldown given in seconds is
	/// split into hours, minutes and seconds: 3725 gives 1, 2 and 5.
	/// </summary>
	void OnGetApplyResult(GameMsgBase msg)
	{
		GameMsg_S2C_RequestEnterDanceGroupResult tmpMsg = (GameMsg_S2C_RequestEnterDanceGroupResult)msg;
		if (tmpMsg.m_nResult == 0)
		{
			DanceGroupInfo info = DanceGroupHallData.GetDanceGroupInfoById(m_GroupId);
			if (info != null)
			{
				info.m_bHaveRequest = true;
			}
			m_DanceGroupList.RefreshDanceGroupList();
			if (DanceGroupHallData.m_ApplyCount < 5)
			{
				DanceGroupHallData.m_ApplyCount ++;
				string[] tag = {string.Empty, (5 - DanceGroupHallData.m_ApplyCount).ToString()};
				m_ApplyCountRemind.text = SystemTips.GetTipsContent("DanceGroup_ApplyCountRemind", tag);
			}
		}
		else
		{
			string tips = string.Empty;
			if (tmpMsg.m_nApplyCDTime > 0)
			{
				int hour = (int)tmpMsg.m_nApplyCDTime / 3600;
				int min = (int)(tmpMsg.m_nApplyCDTime % 3600) / 60;
				int second = (int)(tmpMsg.m_nApplyCDTime % 60);
				// Results 8 and 9 use their own cooldown tips with the split time. Any other
				// result, with or without a cooldown, uses the key built from the result number,
				// such as DanceGroup_ApplyError_3 for result 3.
				if (tmpMsg.m_nResult == 8)
				{
					tips = SystemTips.GetTipsContent("DanceGroup_ApplyError_CDOrg", string.Empty, hour.ToString(), min.ToString(), second.ToString());
				}
				else if (tmpMsg.m_nResult == 9)
				{
					tips = SystemTips.GetTipsContent("DanceGroup_ApplyError_CDNew", string.Empty, hour.ToString(),  min.ToString(), second.ToString());
				}
				else
				{
					tips = SystemTips.GetTipsContent("DanceGroup_ApplyError_" + tmpMsg.m_nResult.ToString());
				}
			}
			else
			{
				tips = SystemTips.GetTipsContent("DanceGroup_ApplyError_" + tmpMsg.m_nResult.ToString());
			}
			TipsBoxMgr.ShowOKTipsBox(tips);
		}
	}

	/// <summary>
	/// Mirrors a successful apply: it clears the cached flag, steps m_RequestIndex back by one, and
	/// gives one apply back unless the count is already 0.
	/// </summary>
	void OnGetCancelApplyResult(GameMsgBase msg)
	{
		GameMsg_S2C_CancelRequestEnterDanceGroupResult tmpMsg = (GameMsg_S2C_CancelRequestEnterDanceGroupResult)msg;
		if (tmpMsg.m_nResult == 0)
		{
			DanceGroupInfo info = DanceGroupHallData.GetDanceGroupInfoById(m_GroupId);
			if (info != null)
			{
				info.m_bHaveRequest = false;
			}
			m_DanceGroupList.RefreshDanceGroupList();
			DanceGroupHallData.m_RequestIndex--;
			if (DanceGroupHallData.m_ApplyCount > 0)
			{
				DanceGroupHallData.m_ApplyCount --;
				string[] tag = {string.Empty, (5 - DanceGroupHallData.m_ApplyCount).ToString()};
				m_ApplyCountRemind.text = SystemTips.GetTipsContent("DanceGroup_ApplyCountRemind", tag);
			}
		}
		else
		{
			string tips = SystemTips.GetTipsContent("DanceGroup_CancelApplyError_" + tmpMsg.m_nResult.ToString());
			TipsBoxMgr.ShowOKTipsBox(tips);
		}
	}

	/// <summary>
	/// The tip key is built from the result for both outcomes. On success the create panel closes
	/// and EnterDanceGroup clears all pending applies; it ignores its argument, so null is fine.
	/// Confirming the tip then opens the player's own group window.
	/// </summary>
	void OnGetCreateDanceGroupRes(GameMsgBase msg)
	{
		GameMsg_S2C_CreateDanceGroupResult tmpMsg = (GameMsg_S2C_CreateDanceGroupResult)msg;
		string tips = SystemTips.GetTipsContent("DanceGroup_CreateDanceGroupRes_" + tmpMsg.m_nResult.ToString());
		if (tmpMsg.m_nResult == 0)
		{
            m_CreateUI.gameObject.SetActive(false);
			EnterDanceGroup(null);
			TipsBoxMgr.ShowOKTipsBox(tips, ShowMyDanceGroup);
			Messenger<uint>.Broadcast(DailyQuestType.QuestAddDanceGroup.ToString(),
			                          0,
			                          MessengerMode.DONT_REQUIRE_LISTENER);
		}
		else
		{
			TipsBoxMgr.ShowOKTipsBox(tips);
		}
	}

	/// <summary>
	/// Caches the group sent by the server so later lookups by ID find it, selects it, and opens
	/// its info window.
	/// </summary>
	void GetSimpleGroupInfo(GameMsgBase msg)
	{
		GameMsg_S2C_SendSimpleDanceGroupInfo tmpMsg = (GameMsg_S2C_SendSimpleDanceGroupInfo)msg;
		DanceGroupHallData.AddNewInfo(tmpMsg.m_GroupInfo);
		m_GroupId = tmpMsg.m_GroupInfo.m_nGroupID;
		UIMgr.ShowUISync(UIFlag.UI_DanceGroupInfo, tmpMsg.m_GroupInfo);
	}

	/// <summary>
	/// Entering a group clears every visible row's apply icon and flag and resets the count to 0
	/// before the label and buttons refresh.
	/// </summary>
	void EnterDanceGroup(GameMsgBase msg)
	{
		m_DanceGroupList.CancelAllApply();
		DanceGroupHallData.m_ApplyCount = 0;
		RefreshInfo();
	}

	/// <summary>
	/// Only a successful exit refreshes the label and buttons from MyDanceGroupData.
	/// </summary>
	void QuitDanceGroup(GameMsgBase msg)
	{
		GameMsg_S2C_ExitDanceGroupResult tmpMsg = (GameMsg_S2C_ExitDanceGroupResult)msg;
		if (tmpMsg.m_nResult == 0)
		{
			RefreshInfo();
		}
	}

	void DanceGroupRemoved(GameMsgBase msg)
	{
		RefreshInfo();
	}

	void ShowMyDanceGroup()
	{
		UIMgr.ShowUISync(UIFlag.UI_MyDanceGroup, null);
	}

	#region ========== 界面刷新 ==========
	/// <summary>
	/// tag[0] is left null and tag[1] carries the remaining applies. It is 0 while the player is in
	/// a group, otherwise 5 minus m_ApplyCount, so 2 applies show 3. The same membership test shows
	/// exactly one of the Create and My Group buttons.
	/// </summary>
	void RefreshInfo()
	{
		string[] tag = new string[2];
		if (MyDanceGroupData.HasDanceGroup)
		{
			tag[1] = "0";
		}
		else
		{
			tag[1] = (5 - DanceGroupHallData.m_ApplyCount).ToString();
		}
		m_ApplyCountRemind.text = SystemTips.GetTipsContent("DanceGroup_ApplyCountRemind", tag);
		if (MyDanceGroupData.HasDanceGroup)
		{
			m_CreateBtn.gameObject.SetActive(false);
			m_MyGroupBtn.gameObject.SetActive(true);
		}
		else
		{
			m_CreateBtn.gameObject.SetActive(true);
			m_MyGroupBtn.gameObject.SetActive(false);
		}
	}
	#endregion

	void GetMyDanceGroup(GameMsgBase msg)
	{
		RefreshInfo();
	}

	void BeRefuseFreshGroupInfo(GameMsgBase msg)
	{
		// The as cast makes a message of any other type do nothing.
		GameMsg_S2C_DanceGroupBeRefuseRefresh tmpMsg = msg as GameMsg_S2C_DanceGroupBeRefuseRefresh;
		if (tmpMsg != null)
		{
			// A refused application is undone like a cancelled one, but the group is looked up by
			// the ID in the message rather than by m_GroupId.
			DanceGroupInfo info = DanceGroupHallData.GetDanceGroupInfoById(tmpMsg.m_GroupInfo.m_nGroupID);
			if (info != null)
			{
				info.m_bHaveRequest = false;
			}
			m_DanceGroupList.RefreshDanceGroupList();
			DanceGroupHallData.m_RequestIndex--;
			if (DanceGroupHallData.m_ApplyCount > 0)
			{
				DanceGroupHallData.m_ApplyCount --;
				string[] tag = {string.Empty, (5 - DanceGroupHallData.m_ApplyCount).ToString()};
				m_ApplyCountRemind.text = SystemTips.GetTipsContent("DanceGroup_ApplyCountRemind", tag);
			}
		}
	}
}
