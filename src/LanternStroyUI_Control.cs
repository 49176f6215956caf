/*
 * Plays a lantern story dialogue, then sends the player to the window that fits the story type.
 * OnShowWnd stores the param and starts PrepareNpc, which creates one NPC for each ID in
 * LanternData.m_StroyNpcList, shows the first line and sets ReadyShow. Each click advances through
 * LanternData.m_StroyLineList, and stepping past the last line runs the same exit as the skip
 * button. Hiding clears both labels and destroys the NPCs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Lantern;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.Tips;

/// <summary>
/// m_StroyType (1 to 4) selects the exit path in OnClickSkipBtn. m_UIFrom is used only for type 1,
/// and m_Param only for types 3 and 4.
/// </summary>
public class LanternStroyWndParam
{
	public byte m_StroyType;
	public byte m_ZoneID;
	public byte m_StageID;
	public UIWnd m_UIFrom;
	public LanternZoneWndParam m_Param;

	public LanternStroyWndParam()
	{

	}	
}

public class LanternStroyUI_Control : UIWnd
{
	[SerializeField]
	private UILabel m_NpcName;
	[SerializeField]
	private UILabel m_StroyLine;
	[SerializeField]
	private Camera m_ShowCamera;
	[SerializeField]
	private Transform m_NpcShowBoxTL;
	[SerializeField]
	private Transform m_NpcShowBoxBR;
	[SerializeField]
	private Transform m_PlayerShowBoxTL;
	[SerializeField]
	private Transform m_PlayerShowBoxBR;

	//参数
	private LanternStroyWndParam m_Param;

	//当前说话的Npc
	private PlayerBase curNpc;

	//line index
	private int m_LineIndex;

	//所有Npc
	private Dictionary<byte, PlayerBase> m_NpcDic = new Dictionary<byte, PlayerBase>();

	#region 私有方法

	void Start()
	{
		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SendInstanceZoneInfo, OnGetInstanceZoneInfo);
		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SendInstanceZoneInfoFail, OnGetInstanceZoneInfoFail);
	}

	/// <summary>
	/// Nothing is prepared without ExData, and base.OnShowWnd is not called here; ReadyShow is set
	/// at the end of PrepareNpc instead.
	/// </summary>
	public override void OnShowWnd(WndData wndData)
	{
		if (wndData != null
			&& wndData.ExData != null)
		{
			//参数
			m_Param = (LanternStroyWndParam)wndData.ExData;
			StartCoroutine(PrepareNpc());
		}
	}

	public override void OnHideWnd()
	{
		m_NpcName.text = string.Empty;
		m_StroyLine.text = string.Empty;
		DestroyNpc();
		base.OnHideWnd();
	}


	//点击跳过按钮
	private void OnClickSkipBtn()
	{
		// Type 1 clears the star dust story flag and shows the window it came from again. Type 2
		// marks the zone's story as seen and requests zone info; OnGetInstanceZoneInfo then opens
		// the world window.
		LanternData.ClearLanternStoryData();

		if (m_Param.m_StroyType == 1)
		{
			LanternData.m_StarDustStroy = false;
			UIMgr.ShowUISync(m_Param.m_UIFrom.UIID, m_Param.m_StroyType, this.UIID);
		}
		else if (m_Param.m_StroyType == 2)
		{
			LanternInstanceZoneBriefInfo m_InsZoneInfo = LanternData.GetZoneBriefInfoByIndex(LanternData.m_ChoosedZone);
			if (m_InsZoneInfo != null)
			{
				m_InsZoneInfo.m_HasStory = false;
			}

			//req info
			GameMsg_C2S_RequestInstanceZoneInfo m_Req = new GameMsg_C2S_RequestInstanceZoneInfo();
			m_Req.m_IsMainStage = LanternData.m_IsChooseMainPlot;
			m_Req.m_ZoneIndex = (byte)LanternData.m_ChoosedZone;
			NetworkMgr.SendMsg(m_Req);

			MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_SendInstanceZoneInfo, 
															GameMsgType.MSG_S2C_SendInstanceZoneInfoFail});
		}
		else if (m_Param.m_StroyType == 3)
		{
			// Type 3 marks the stage's story as seen before opening the world and zone windows.
			// Type 4 opens them without marking anything.
			LanternZoneStageBriefInfo m_StageInfo = LanternData.GetStageBriefInfoByIndex(m_Param.m_StageID);
			if (m_StageInfo != null)
			{
				m_StageInfo.m_HasStory = false;
			}

			UIMgr.ShowUISync(UIFlag.UI_LanternWorld, null);
			UIMgr.ShowUISync(UIFlag.UI_LanternZone, m_Param.m_Param, this.UIID);

		}
		else if (m_Param.m_StroyType == 4)
		{
			UIMgr.ShowUISync(UIFlag.UI_LanternWorld, null);
			UIMgr.ShowUISync(UIFlag.UI_LanternZone, m_Param.m_Param, this.UIID);
		}
	}

	//下一行
	private void OnClickNext()
	{
		m_LineIndex += 1;
		SetLine(m_LineIndex);
	}

	//准备开始对话
	private void PrepareLine()
	{
		m_LineIndex = 0;
		SetLine(m_LineIndex);
	}

	//设置文字
	void SetLine(int index)
	{
		// An index outside the line list ends the dialogue. Example: with 3 lines, clicking on the
		// last line gives index 3, which calls OnClickSkipBtn.
		if (index >= 0 && index < LanternData.m_StroyLineList.Count)
		{
			LanternStroyInfo m_Info = LanternData.m_StroyLineList[index];
			if (m_Info != null)
			{
				//unloadhalfbodycamera
				if (curNpc != null)
				{
					// Every half-body view is removed first, so only the new speaker's view
					// remains.
					curNpc.DestroyUIHalfBodyCamera();
				}
				foreach (KeyValuePair<byte, PlayerBase> npc in m_NpcDic)
				{
					npc.Value.DestroyUIHalfBodyCamera();
				}

				string npcname = string.Empty;
				// NPC ID 0 means the main player speaks, in white text. Any other ID uses the NPC
				// colours. If that NPC is not in m_NpcDic, curNpc stays the previous speaker.
				if (m_Info.m_NpcID != 0)
				{
					LanternNpcData m_NpcInfo = LanternMgr.GetLanternNpcInfoByID(m_Info.m_NpcID);
					if (m_NpcInfo != null)
					{
						m_NpcName.color = new Color(95/255f, 245/255f, 1, 1);
						m_NpcName.effectColor = new Color(0/255f, 30/255f, 108/255f, 1);
						m_StroyLine.color = new Color(95/255f, 245/255f, 1, 1);
						m_StroyLine.effectColor = new Color(0/255f, 30/255f, 108/255f, 1);

						npcname = m_NpcInfo.m_NpcName;

						if (m_NpcDic.ContainsKey(m_Info.m_NpcID))
						{
							curNpc = m_NpcDic[m_Info.m_NpcID];
						}
					}
				}
				else if (m_Info.m_NpcID == 0)
				{
					m_NpcName.color = Color.white;
					m_NpcName.effectColor = Color.black;
					m_StroyLine.color = Color.white;
					m_StroyLine.effectColor = Color.black;

					PlayerBase mainPlayer = CommonLogicData.MainPlayer;
					if (mainPlayer != null)
					{
						npcname = mainPlayer.RoleAttr.RoleName;
						curNpc = mainPlayer;
					}
					else
					{
						Debug.LogError("LanternStroyUI_Control SetLine, PlayerBase can not be null.");
					}
				}

				m_NpcName.text = npcname;

				//viewer
				if (curNpc != null)
				{
					// NPCs are framed in the NPC box with 5, and the main player in the player box
					// with -5.
					if (!CommonLogicData.IsMainPlayer(curNpc.RoleAttr.RoleID))
					{
						curNpc.CreateUIHalfBodyCamera(m_NpcShowBoxTL.position, m_NpcShowBoxBR.position, m_ShowCamera, 5);
					}
					else
					{
						curNpc.CreateUIHalfBodyCamera(m_PlayerShowBoxTL.position, m_PlayerShowBoxBR.position, m_ShowCamera, -5);
					}
				}

				m_StroyLine.text = m_Info.m_StroyLine;
			}
			
		}
		else
		{
			OnClickSkipBtn();
		}
	}

	//准备Npc
	private IEnumerator PrepareNpc()
	{
		IEnumerator itor = null;

		List<byte> npcList = LanternData.m_StroyNpcList;
		int npcListCount = npcList.Count;		
		for(int i = 0; i < npcListCount; ++i)
		{
			byte id = npcList[i];
			LanternNpcData npcInfo = LanternMgr.GetLanternNpcInfoByID(id);
			if (npcInfo != null)
			{
				PlayerBase npc = null;

				BriefAttr attr = new BriefAttr();
				attr.m_strRoleName = npcInfo.m_NpcName;
				byte sex = npcInfo.m_NpcSex;
				attr.m_bIsBoy = sex == 1 ? true : false;
				npc = PlayerManager.CreateLogic(attr, true, null, null);
				
				itor = npc.CreatePhysics(false, PhysicsType.NPCLantern, id);
				while(itor.MoveNext())
				{
					yield return null;
				}
				
				Vector3 vec = npc.transform.position;
				// Each NPC is placed at x = id * 10, so ID 3 sits at x = 30 and NPCs with
				// different IDs are kept apart. A repeated ID in the list makes Dictionary.Add
				// throw.
				vec.x = id * 10;
				npc.transform.position = vec;
				
				m_NpcDic.Add(id, npc);
			}
		}

		PrepareLine();

		ReadyShow = true;
	}

	//销毁Npc
	private void DestroyNpc()
	{
		if (curNpc != null)
		{
			curNpc.DestroyUIHalfBodyCamera();
			curNpc = null;
		}
		
		foreach (KeyValuePair<byte, PlayerBase> npc in m_NpcDic)
		{
			PlayerBase player = npc.Value;
			// Destruction runs on MainCoroutine, so it can continue after this window is hidden.
			MainCoroutine.mainCoroutine.StartCoroutine(player.DestroyPlayer());
		}
		m_NpcDic.Clear();
	}
	#endregion

	//副本城镇信息
	private void OnGetInstanceZoneInfo(GameMsgBase msg)
	{
		// Reached after a type-2 skip, once the server sends the zone info.
		UIMgr.ShowUISync(UIFlag.UI_LanternWorld, m_Param.m_StroyType, this.UIID);
	}

	//副本城镇信息失败
	private void OnGetInstanceZoneInfoFail(GameMsgBase msg)
	{
		GameMsg_S2C_SendInstanceZoneInfoFail msgSendInfo = (GameMsg_S2C_SendInstanceZoneInfoFail)msg;
		string error = SystemTips.GetTipsContent(msgSendInfo.m_strError);
		TipsBoxMgr.ShowOKTipsBox(error, null);
	}
}
