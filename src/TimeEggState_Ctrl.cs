/*
 * Drives the time-egg window, which fills two reward lists and then shows either a private-room
 * panel or a world panel. When it is shown, it fills the lists from TimeEggData right away if the
 * rewards are already loaded. Otherwise it asks the server and waits for the reward reply. The
 * handler registered in Start fills the lists again when that reply arrives. Buttons close the
 * window, open the help text, or close it and enter the amusement hall building.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Amusement;
using LoveDance.Client.Data.Couple;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Quest;
using LoveDance.Client.Logic.TimeEgg;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network.Couple;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.TimeEgg;

public class TimeEggState_Ctrl : UIWnd {
    [SerializeField]
    private RewardUI_RewardList m_EggRewardList;
    [SerializeField]
    private RewardUI_RewardList m_ExtraRewardList;
    [SerializeField]
    private Glob_HelpCtrl m_PuzzleHelp;
    [SerializeField]
    private TimeEggUI_EggList m_EggList;
    [SerializeField]
    private TimeEggStateRoom_Ctrl m_RoomPanel;

    [SerializeField]
    private TimeEggStateWorld_Ctrl m_WorldPanel;

    public override void OnShowWnd(WndData wndData)
    {
        // Loaded data fills the lists at once; otherwise the lists stay as they are until
        // OnQueryTimeEggReward runs on the server reply.
        if (TimeEggData.IsRewardLoaded)
        {
            InitReward();
        }
        else
        {
            Request();
        }

        // ExData is unboxed as an int and cast to the location enum, so the caller must pass an
        // int-compatible value; any value other than Room selects the world panel.
        TimeEggData.TimeEggLocation uiType = (TimeEggData.TimeEggLocation)((int)wndData.ExData);
        Init(uiType);

        base.OnShowWnd(wndData);
    }

    private void Init(TimeEggData.TimeEggLocation uiType)
    {
        //初始化面板
        if (uiType == TimeEggData.TimeEggLocation.Room)
        {
            m_RoomPanel.gameObject.SetActive(true);
            m_WorldPanel.gameObject.SetActive(false);

            //初始化私人房间面板
            if (m_RoomPanel != null)
            {
                // The room panel gets only the egg whose ID matches the current amusement scene
                // ID, which may be null if TimeEggData has no such egg.
                TimeEggInfo curInfo = TimeEggData.GetTimeEggByID(AmusementData.m_SceneId);
                m_RoomPanel.Init(curInfo);
            }
        }
        else
        {
            m_RoomPanel.gameObject.SetActive(false);
            m_WorldPanel.gameObject.SetActive(true);

            //初始化大世界界面
            if (m_WorldPanel != null)
            {
                // The world panel gets the whole egg list rather than a single egg.
                m_WorldPanel.Init(TimeEggData.GetTimeEggList());
            }
        }
    }

    private void Start()
    {
        // This registers the handler that answers the query sent by Request.
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_QueryTimeEggReward,
            OnQueryTimeEggReward);
    }

    private void OnClickBtnClose()
    {
        UIMgr.HideUI(UIID);
    }

    private void OnClickBtnRule()
    {
        m_PuzzleHelp.gameObject.SetActive(true);
        m_PuzzleHelp.SetHelp(TimeEggData.EggTitle, TimeEggData.EggContent);
        m_PuzzleHelp.Show();
    }

    private void OnQueryTimeEggReward(GameMsgBase msg)
    {
        // The message body is ignored; the lists are rebuilt from what TimeEggData holds.
        InitReward();
    }

    private void InitReward()
    {
        InitEggRewardItemList(TimeEggData.GetRewardList(), TimeEggData.Money);
        InitExtraRewardItemList(TimeEggData.GetExtraRewardList(), TimeEggData.ExtraMoney);
    }

    private void InitEggRewardItemList(List<RewardItemElem> rewardList ,int money)
    {
        m_EggRewardList.InitItemList(rewardList, money);
    }

    private void InitExtraRewardItemList(List<RewardItemElem> rewardList ,int money)
    {
        m_ExtraRewardList.InitItemList(rewardList ,money);
    }

    private void OnClickGoAmusementHall()
    {
        // The window closes first; the building switch happens only when the current scene object
        // has a WorldScene component, otherwise the click just closes the window.
        UIMgr.HideUI(UIID);
		
		if(CSceneBehaviour.Current != null)
		{
			WorldScene WS = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
			if(WS != null)
			{
				WS.EnterBuilding(UIFlag.UI_AmusementHall);
			}
		}
    }

    private void Request()
    {
        // This guard stops a second query once rewards are loaded; the wait is keyed to the reply
        // message type.
        if (!TimeEggData.IsRewardLoaded)
        {
            GameMsg_C2S_QueryTimeEggReward msg = new GameMsg_C2S_QueryTimeEggReward();
            NetworkMgr.SendMsg(msg);
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_QueryTimeEggReward);
        }
    }

}
