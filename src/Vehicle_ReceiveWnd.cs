/*
 * Shows an incoming carpool invitation with the inviter's name, the vehicle's name and a 30-second
 * countdown. Accept and decline both send a reply carrying the inviter, vehicle and scene ids,
 * then hide the window. Update drains the timer every frame but refreshes the label only every
 * 15th frame. That refresh also performs the expiry check, which sends a decline automatically and
 * hides the window.
 */
using UnityEngine;
using LoveDance;
using LoveDance.Client.Common;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.Vehicle;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Vehicle;

public class Vehicle_ReceiveWnd : UIWnd
{
	[SerializeField]
	private UILabel m_LabelPlayerName;		//邀请者名字
	[SerializeField]
	private UILabel m_LabelVehicleName;		//坐骑名字
	[SerializeField]
	private UILabel	m_LabelCountDown;		//倒计时

	private VehicleInviteInfo	m_InviteInfo;
	/// <summary>
	/// This is reset to 30 in InitInviteInfo only when invite info is present.
	/// </summary>
	private float				m_fCountDownTime = 30;


	/// <summary>
	/// 显示UI
	/// </summary>
	/// <param name="wndData">Wnd data.</param>
	public override void OnShowWnd(WndData wndData)
	{
		if(wndData != null && wndData.ExData != null)
		{
			// Without ExData, the invite from the previous showing is reused and redisplayed.
			m_InviteInfo = (VehicleInviteInfo)wndData.ExData;
		}
		
		InitInviteInfo();
		
		base.OnShowWnd(wndData);
	}

	/// <summary>
	/// 关闭界面
	/// </summary>
	public override void OnHideWnd()
	{
		base.OnHideWnd();
	}

	void Update()
	{
		m_fCountDownTime -= Time.deltaTime;

		// Because the expiry check lives in SetCountDown, expiry is detected up to 14 frames late.
		if(Time.frameCount % 15 == 0)
		{
			SetCountDown(m_fCountDownTime);
		}
	}

	/// <summary>
	/// 初始化受邀请信息
	/// </summary>
	private void InitInviteInfo()
	{
		if(m_InviteInfo != null)
		{
			m_LabelPlayerName.text = m_InviteInfo.m_strInviteName;

			string vehicleName = string.Empty;
			VehicleInfo vehicleInfo = VehicleMgr.GetVehicleInfoByID(m_InviteInfo.m_nVehicleID);
			if(vehicleInfo != null)
			{
				vehicleName = vehicleInfo.m_strVehicleName;
			}
			m_LabelVehicleName.text = SystemTips.GetTipsContent("Vehicle_InviteTips", new string[]{string.Empty, vehicleName});

			m_fCountDownTime = 30;
		}
	}

	/// <summary>
	/// 设置倒计时
	/// </summary>
	/// <param name="cdTime"></param>
	private void SetCountDown(float cdTime)
	{
		int tempCdTime = (int)cdTime + 1; //+1为了符合客户端/服务端 同样时间 倒计时起始数字不一样
		// The cast truncates toward zero: 29.4 shows 30, -0.3 shows 01, and -1.9 shows 00. Only at
		// -2.0 does the value become -1, which triggers the automatic decline.
		if(tempCdTime >= 0)
		{
			m_LabelCountDown.text = SystemTips.GetTipsContent("Vehicle_InviteCD", new string[]{string.Empty, tempCdTime.ToString("D2")});
		}
		else
		{
			m_LabelCountDown.text = SystemTips.GetTipsContent("Vehicle_InviteCD", new string[]{string.Empty, "00"});
			// A decline is sent once the timer has expired, and the window is then hidden.
			AnswerInvite(false);

			UIMgr.HideUI(UIID);
		}
	}

	/// <summary>
	/// 答复组队坐车邀请
	/// </summary>
	/// <param name="agree"></param>
	private void AnswerInvite(bool agree)
	{
		// With no invite info nothing is sent, although the callers still hide the window.
		if(m_InviteInfo != null)
		{
			NetworkMgr.SendMsg(new GameMsg_C2S_ReplyCarpoolVehicle()
			{
				m_bAccept = agree,
				m_nInviterID = m_InviteInfo.m_nInviteID,
				m_nVehicleID = m_InviteInfo.m_nVehicleID,
				m_nSceneID = m_InviteInfo.m_nSceneID,
			});
		}
	}

	#region 按钮事件
	/// <summary>
	/// 点击拒绝坐车
	/// </summary>
	private void OnClickCancelBtn()
	{
		AnswerInvite(false);

		UIMgr.HideUI(UIID);
	}

	/// <summary>
	/// 点击确认坐车
	/// </summary>
	private void OnClickConfirmBtn()
	{
		AnswerInvite(true);

		UIMgr.HideUI(UIID);
	}

	/// <summary>
	/// 查看信息
	/// </summary>
	private void OnClickInfoBtn()
	{
		if(m_InviteInfo != null)
		{
			MainLogic.RequestViewInfocard(m_InviteInfo.m_nInviteID);
		}
	}
	#endregion
}
