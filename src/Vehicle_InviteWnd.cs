/*
 * Lets the player on a vehicle pick players in the current scene to invite along. OnShowWnd takes
 * the scene id from ExData, clears earlier selections and builds the candidate list from that
 * scene's player list, leaving out the main player. The list is then handed to Vehicle_InviteList.
 * RequestInvite and RequestCancelInvite maintain the selected role ids, and the invite button
 * sends them with the scene id. The window also closes on a carpool reply, or when the main
 * player's vehicle id is synced to 0.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Network.Vehicle;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance;

public class Vehicle_InviteWnd : UIWnd
{
	[SerializeField]
	private Vehicle_InviteList	m_InviteList;				//邀请列表
	private SceneMove			m_SceneID = SceneMove.None;	//场景ID
	private List<uint>			m_ListRoleID = new List<uint>();


	/// <summary>
	/// 初始化界面显示
	/// </summary>
	/// <param name="wndData"></param>
	public override void OnShowWnd(WndData wndData)
	{
		//约会场景的ID必须指定
		if(wndData != null && wndData.ExData != null)
		{
			// Without ExData, m_SceneID keeps the value from the previous showing, or None the
			// first time.
			m_SceneID = (SceneMove)(int)wndData.ExData;
		}

		// Clearing here keeps selections from an earlier showing out of the next invitation.
		m_ListRoleID.Clear();

		InitInviteList();

		base.OnShowWnd(wndData);
	}

	public override void OnHideWnd()
	{
		m_InviteList.ClearInviteList();

		base.OnHideWnd();
	}

	/// <summary>
	/// 请求邀请角色坐车
	/// </summary>
	/// <param name="roleID"></param>
	public void RequestInvite(uint roleID)
	{
		// The Contains check keeps each role id at most once, so repeated requests do not
		// duplicate an invitee.
		if(!m_ListRoleID.Contains(roleID))
		{
			m_ListRoleID.Add(roleID);
		}
	}

	/// <summary>
	/// 请求取消邀请
	/// </summary>
	/// <param name="roleID"></param>
	public void RequestCancelInvite(uint roleID)
	{
		if(m_ListRoleID.Contains(roleID))
		{
			m_ListRoleID.Remove(roleID);
		}
	}

	void Start()
	{
		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ReplyCarpoolVehicle, OnGetInviteVehicleRes);

		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SyncPlayerVehicleState, OnSyncVehicleState);
	}

	void OnGetInviteVehicleRes(GameMsgBase msg)
	{
		OnClickCloseBtn();
	}

	void OnSyncVehicleState(GameMsgBase msg)
	{
		GameMsg_S2C_SyncPlayerVehicleState recvMsg = (GameMsg_S2C_SyncPlayerVehicleState)msg;

		PlayerBase player = CommonLogicData.MainPlayer;
		if(player != null && player.RoleAttr != null && player.RoleAttr.RoleID == recvMsg.m_nRoleID)
		{
			// A vehicle id of 0 for the main player means they are no longer on a vehicle, so
			// inviting makes no sense and the window closes.
			if(recvMsg.m_nVehicleID == 0)
			{
				OnClickCloseBtn();
			}
		}
	}

	#region 邀请初始化
	/// <summary>
	/// 初始化邀请列表
	/// </summary>
	private void InitInviteList()
	{
		List<FriendInfo> inviteList = GetInviteList();
		m_InviteList.SetInviteList(inviteList, inviteList.Count);
	}

	/// <summary>
	/// 获取邀请名单
	/// </summary>
	/// <returns></returns>
	private List<FriendInfo> GetInviteList()
	{
		List<FriendInfo> inviteList = new List<FriendInfo>();
		List<PlayerBase> sceneList = null;
		// Only the amusement and wedding-out scenes have a player source, so any other scene id
		// yields an empty list.
		if(m_SceneID == SceneMove.Amusement)
		{
			sceneList = AmusementData.m_PlayerList;
		}
		else if(m_SceneID == SceneMove.WeddingOut)
		{
			sceneList = MyWeddingRoomData.m_WeddingPlayer;
		}

		if(sceneList == null)
		{
			return inviteList;
		}

		for(int i = 0; i < sceneList.Count; i++)
		{
			PlayerBase player = sceneList[i];
			// Entries that are null or lack attributes are skipped, as is the main player.
			if(player != null && player.RoleAttr != null && !CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
			{
				FriendInfo inviteInfo = new FriendInfo();
				inviteInfo.m_nRoleID = player.RoleAttr.RoleID;
				inviteInfo.m_strRoleName = player.RoleAttr.RoleName;
				inviteInfo.m_nLev = player.RoleAttr.Level;
				// The boolean IsBoy is mapped to the Sex_Type byte that FriendInfo stores.
				inviteInfo.m_nSex = player.RoleAttr.IsBoy ? (byte)Sex_Type.Male : (byte)Sex_Type.Female;

				inviteList.Add(inviteInfo);
			}
		}
		return inviteList;
	}
	#endregion

	#region 按钮事件
	/// <summary>
	/// 关闭
	/// </summary>
	private void OnClickCloseBtn()
	{
		UIMgr.HideUI(UIID);
	}

	/// <summary>
	/// 发送邀请
	/// </summary>
	private void OnClickInviteBtn()
	{
		// With nothing selected, no message is sent and a tip is shown instead, leaving the window
		// open.
		if(m_ListRoleID.Count > 0)
		{
			NetworkMgr.SendMsg(new GameMsg_C2S_InviteCarpoolVehicle()
			{
				m_ListRoleID = m_ListRoleID,
				m_nSceneID = (ushort)m_SceneID,
			});

			OnClickCloseBtn();
		}
		else
		{
			string noneTips = SystemTips.GetTipsContent("Vehicle_InviteNone");
			TipsBoxMgr.ShowOKTipsBox(noneTips, null);
		}
	}
	#endregion
}
