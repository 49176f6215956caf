/*
 * Keeps a scene's vehicle buttons in step with whether the main player rides a vehicle and whether
 * it is their own. InitVehicleState lays out the off-vehicle state. CheckVehicleState picks the
 * owner layout (cancel, optional invite) or the passenger layout (leave), and falls back to
 * InitVehicleState when the player is off a vehicle. Successful use or cancel results, and state
 * syncs for the main player, all rerun CheckVehicleState. The inspector-set m_SceneID is passed to
 * the vehicle and invite windows and to cancel requests.
 */
using UnityEngine;
using LoveDance;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Vehicle;

public class Vehicle_StateControl : NetMonoBehaviour
{
	[SerializeField]
	private UIImageButton m_BtnCallVehicle;		//呼叫坐骑按钮
	[SerializeField]
	private UIImageButton m_BtnCancelVehicle;	//取消坐骑按钮
	[SerializeField]
	private UIImageButton m_BtnInvite;			//邀请按钮
	[SerializeField]
	private UIImageButton m_BtnLeave;			//下车按钮
	[SerializeField]
	private bool	m_bCanUseVehicle;			//是否可呼叫坐骑
	[SerializeField]
	private bool	m_bCanInvite;				//是否可进行邀请
	[SerializeField]
	private GameObject	m_GoForbidFly;			//禁飞提示
	[SerializeField]
	private UISprite	m_SpriteForbid;
	[SerializeField]
	private Glob_FlyStateControl	m_FlyControl;			//飞行状态控制器
	[SerializeField]
	private SceneMove m_SceneID = SceneMove.None; //场景ID 用于获取邀请名单


	/// <summary>
	/// 初始化坐车状态
	/// </summary>
	public void InitVehicleState()
	{
		// The call button depends only on this inspector flag, while the other three buttons
		// always start hidden.
		if(m_bCanUseVehicle)
		{
			m_BtnCallVehicle.gameObject.SetActive(true);
		}
		else
		{
			m_BtnCallVehicle.gameObject.SetActive(false);
		}

		m_BtnCancelVehicle.gameObject.SetActive(false);
		m_BtnInvite.gameObject.SetActive(false);
		m_BtnLeave.gameObject.SetActive(false);

		if(m_GoForbidFly != null)
		{
			m_GoForbidFly.SetActive(false);
		}

		if(m_FlyControl != null)
		{
			// The fly controller is shown again here after CheckVehicleState hid it while riding.
			m_FlyControl.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 检查坐车状态
	/// </summary>
	public void CheckVehicleState()
	{
		if(VehicleData.IsOnVehicle)
		{
			m_BtnCallVehicle.gameObject.SetActive(false);
			if(VehicleData.IsMyVehicle)
			{
				m_BtnCancelVehicle.gameObject.SetActive(true);
				m_BtnLeave.gameObject.SetActive(false);

				bool canInvite = VehicleData.CheckCanInvite();
				// Invite needs both the inspector flag and VehicleData.CheckCanInvite to be true.
				m_BtnInvite.gameObject.SetActive(m_bCanInvite && canInvite);
			}
			else
			{
				m_BtnCancelVehicle.gameObject.SetActive(false);
				m_BtnInvite.gameObject.SetActive(false);
				m_BtnLeave.gameObject.SetActive(true);
			}

			if(m_GoForbidFly != null)
			{
				m_GoForbidFly.SetActive(true);

				PlayerBase player = CommonLogicData.MainPlayer;
				if(player != null && m_SpriteForbid != null)
				{
					// While on a vehicle the no-fly hint is shown, but its sprite is hidden if the
					// player is already flying.
					if(player.PlayerMoveType == PlayerMoveType.Fly)
					{
						m_SpriteForbid.gameObject.SetActive(false);
					}
					else
					{
						m_SpriteForbid.gameObject.SetActive(true);
					}
				}
			}

			if(m_FlyControl != null)
			{
				m_FlyControl.gameObject.SetActive(false);
			}
		}
		else
		{
			InitVehicleState();
		}
	}

	void Start()
	{
		//使用坐骑结果
		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestUseVehicleRes, OnGetUseVehicleRes);
		//取消坐骑结果
		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestCancelVehicleRes, OnGetCancelVehicleRes);

		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SyncPlayerVehicleState, OnSyncVehicleState);
	}

	void OnGetUseVehicleRes(GameMsgBase msg)
	{
		GameMsg_S2C_RequestUseVehicleRes recvMsg = (GameMsg_S2C_RequestUseVehicleRes)msg;
		// A nonzero error type leaves the buttons unchanged.
		if(recvMsg.m_nErrorType == 0)
		{
			CheckVehicleState();
		}
	}

	void OnGetCancelVehicleRes(GameMsgBase msg)
	{
		GameMsg_S2C_RequestCancelVehicleRes recvRes = (GameMsg_S2C_RequestCancelVehicleRes)msg;
		if(recvRes.m_nErrorType == 0)
		{
			CheckVehicleState();
		}
	}

	void OnSyncVehicleState(GameMsgBase msg)
	{
		GameMsg_S2C_SyncPlayerVehicleState recvMsg = (GameMsg_S2C_SyncPlayerVehicleState)msg;

		PlayerBase player = CommonLogicData.MainPlayer;
		// Syncs for other roles are ignored, so only the main player's state drives the buttons.
		if(player != null && player.RoleAttr != null && player.RoleAttr.RoleID == recvMsg.m_nRoleID)
		{
			CheckVehicleState();
		}
	}

	#region 按钮事件
	/// <summary>
	/// 呼叫坐骑按钮
	/// </summary>
	private void OnClickCallVehicleBtn()
	{
		// Automatic movement is stopped before the vehicle window opens. In the amusement scene an
		// active pose (nonzero pose id) is also asked to stop.
		PlayerBase player = CommonLogicData.MainPlayer;
		if(player != null && player.MovementMotor != null)
		{
			player.MovementMotor.StopAutoMove();
		}

		if(m_SceneID == SceneMove.Amusement && AmusementData.m_MePoseID != 0 && AmusementUI_Control.amusementcontrol != null)
		{
			AmusementUI_Control.amusementcontrol.RequestStopPose();
		}
		
		UIMgr.ShowUISync(UIFlag.UI_Vehicle, m_SceneID);
	}

	/// <summary>
	/// 取消坐骑按钮
	/// </summary>
	private void OnClickCancelVehicleBtn()
	{
		// The owner's cancel and the passenger's leave send the same request, differing only in
		// which button is shown.
		NetworkMgr.SendMsg(new GameMsg_C2S_RequestCancelVehicle() 
		{
			m_nSceneID = (ushort)m_SceneID,
		});
	}

	/// <summary>
	/// 邀请按钮
	/// </summary>
	private void OnClickInviteBtn()
	{
		UIMgr.ShowUISync(UIFlag.UI_VehicleInvite, m_SceneID);
	}

	/// <summary>
	/// 下车按钮
	/// </summary>
	private void OnClickLeaveBtn()
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_RequestCancelVehicle() 
		{ 
			m_nSceneID = (ushort)m_SceneID
		});
	}
	#endregion
}
