/*
 * Drives the teaching dialogue as a numbered script. OnShowWnd loads the entries, and each click
 * advances m_DescripIndex. Certain indices fire PlayMaker events, start a dance or match round
 * through GuideOsuMatch, or end the teaching. GuideOsuMatch's finish handlers return control
 * through SetDescripIndex, and the hand-hint and continue handlers block and unblock the dialogue
 * around each operator demonstration. Reaching the last entry, or skipping, returns to the world,
 * releasing the music and destroying the NPC on the way.
 */
using UnityEngine;
using LoveDance.Client.Data.Tips;
using System.Collections.Generic;
using LoveDance.Client.Network.Guide;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Network;
using LoveDance.Client.Logic;
/// <summary>
/// 新手引导控制
/// </summary>
public class GuideOsuUI_Control : UIWnd
{
	//---序列化[UnityEngine.Inspector]---

	//轮回控制
	[SerializeField]
	private GuideOsuMatch m_MatchControl;
	//对话输入屏蔽
	[SerializeField]
    private BoxCollider m_DialogBlock;
    //对话框
    [SerializeField]
    private GameObject m_DialogBox;
	[SerializeField]
	private GameObject m_DialogHand;
	[SerializeField]
	private UILabel m_NpcName;
	[SerializeField]
	private UILabel m_Description;
    //状态机
    [SerializeField]
    private PlayMakerFSM m_Fsm;
    //点击指引
    [SerializeField]
    private GameObject m_ClickHand;
    //滑动指引
    [SerializeField]
    private GameObject m_SlideHand;

    [SerializeField]
    private GameObject m_GuideBtnSetting;

    [SerializeField]
    private GameObject m_GuideSetting;

    /// <summary>
    /// Index into m_DescripList, which holds entries 0 to 14, so it must stay below 15.
    /// </summary>
    private byte m_DescripIndex;
    //轮次
    private byte m_Round;

    /// <summary>
    /// Taken from the window data's ExData when it is a GuideSwitchInfo, and passed on through
    /// BackToWorldData when leaving.
    /// </summary>
    private GuideSwitchInfo m_SecondFlagData = null;

    private List<string> m_DescripList = new List<string>();

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null) m_SecondFlagData = wndData.ExData as GuideSwitchInfo;
        m_NpcName.text = SystemTips.GetTipsContent("Guide_NpcName");

        m_GuideBtnSetting.SetActive(false);
        m_GuideSetting.SetActive(false);


        GetAllGuideDescription();
		m_DescripIndex = 0;
        SetDescription();
        // Started on this window's object, so the loading coroutine stops if this object is
        // deactivated or destroyed.
        StartCoroutine(m_MatchControl.PlayGuideMusic());
        Messenger<uint>.Broadcast("QuestFunction", (uint)LoveDance.Client.Data.Quest.CompleteUseFunction.UF_WatchGuideOsu, MessengerMode.DONT_REQUIRE_LISTENER);

        base.OnShowWnd(wndData);
    }

    public void SetDescripIndex(byte descripIndex)
    {
        // 0 acts as a placeholder resolved by round: round 1 gives 8, round 2 gives 11, and any
        // other round keeps the current index but still redraws it.
        if (descripIndex == 0)
        {
            if (m_Round == 1)
            {
                m_DescripIndex = 8;
            }
            else if(m_Round == 2)
            {
                m_DescripIndex = 11;
            }
        }
        else
        {
            m_DescripIndex = descripIndex;
        }
        SetDescription();
    }

    private void GetAllGuideDescription()
    {
        m_DescripList.Clear();
        string mainPlayerName = string.Empty;
        PlayerBase mainPlayerBase = CommonLogicData.MainPlayer;
        if (mainPlayerBase != null)
        {
            mainPlayerName = mainPlayerBase.RoleAttr.RoleName;
        }
        // Entry 0 puts the player's name in its second argument, which stays empty when there is
        // no main player. Entries 1 to 14 take no arguments, making 15 entries in all.
        m_DescripList.Add(SystemTips.GetTipsContent("Guide_Descrip_Osu_0", new string[] { string.Empty, mainPlayerName}));
        for (int i = 1; i < 15; ++i)
        {
            m_DescripList.Add(SystemTips.GetTipsContent("Guide_Descrip_Osu_" + i.ToString()));
        }
    }

    void SetDescription()
    {
        // These four indices also toggle bubbles through the PlayMaker state machine; the dialogue
        // text is set in every case.
        if(m_DescripIndex == 5)
        {
            m_Fsm.SendEvent("OnShowClickBubble");
        }
        else if(m_DescripIndex == 7)
        {
            m_Fsm.SendEvent("OnHideClickBubble");
        }
        else if(m_DescripIndex == 9)
        {
            m_Fsm.SendEvent("OnShowSlideBubble");
        }
        else if(m_DescripIndex == 10)
        {
            m_Fsm.SendEvent("OnHideSlideBubble");
        }
        m_DialogBox.SetActive(true);
        m_Description.text = m_DescripList[m_DescripIndex];
    }

    void OnClickNext()
    {
        // Indices 1, 6, 7, 9, 10 and 14 hand off to a dance, an operator demonstration, a match
        // round or the exit instead of advancing. Every other index steps to the next entry.
        if (m_DescripIndex == 1)
        {
            m_DialogBox.SetActive(false);
            // The dialogue stays hidden until NpcFinishShowDance sets index 2.
            m_MatchControl.NpcShowDance();
        }
        else if(m_DescripIndex == 6)
        {
            m_DialogHand.SetActive(false);
            m_Fsm.SendEvent("OnShowClickOperator");
        }
        else if(m_DescripIndex == 7)
        {
			m_Round = 1;
            m_DialogBox.SetActive(false);
            m_MatchControl.StartMatch(m_Round);
        }
        else if(m_DescripIndex == 9)
        {
            m_DialogHand.SetActive(false);
            m_Fsm.SendEvent("OnShowSlideOperator");
        }
        else if(m_DescripIndex == 10)
        {
			m_Round = 2;
            m_DialogBox.SetActive(false);
            m_MatchControl.StartMatch(m_Round);
        }
        else if (m_DescripIndex == 14)
        {
            // Sends the completion message here. GuideToWorld sends it again only if the role
            // attribute still shows the teaching as incomplete.
            GameMsg_C2S_CompleteTeachGuide request = new GameMsg_C2S_CompleteTeachGuide();
            NetworkMgr.SendMsg(request);
            GuideToWorld();
        }
        else
        {
            m_DescripIndex++;
            SetDescription();

            // Entry 13 reveals the settings button, and OnClickSetting hides it again.
            if(m_DescripIndex == 13)
            {
                m_GuideBtnSetting.SetActive(true);
            }
        }
    }

	void OnClickContinue()
	{
		// The prefix increment advances the field before SetDescripIndex reads it, so from 5 this
		// shows entry 6.
		SetDescripIndex(++m_DescripIndex);
        m_DialogBlock.gameObject.SetActive(false);
	}

	void OnShowClickHand()
	{
		m_ClickHand.SetActive(true);
        m_DialogHand.SetActive(true);
        // The block collider stays on while a hand hint is shown and is turned off again in
        // OnClickContinue.
        m_DialogBlock.gameObject.SetActive(true);
	}
	
	void OnShowSlideHand()
	{
		m_SlideHand.SetActive(true);
        m_DialogHand.SetActive(true);
        m_DialogBlock.gameObject.SetActive(true);
	}

    void GuideToWorld()
    {
        PlayerBase m_mainPlayerBase = CommonLogicData.MainPlayer;
        if (m_mainPlayerBase == null)
        {
            Debug.LogError("GuideOsuUI_Control GuideToWorld, PlayerBase can not be null.");
            return;
        }

        bool isGuideFinish = m_mainPlayerBase.RoleAttr.CompleteTeachGuide;
        if(!isGuideFinish)
        {
            GameMsg_C2S_CompleteTeachGuide request = new GameMsg_C2S_CompleteTeachGuide();
            NetworkMgr.SendMsg(request);
        }
        if (CommonLogicData.NpcPlayer != null)
        {
            PlayerBase m_mainPlayerBase1 = CommonLogicData.NpcPlayer;
            // Clears the shared reference before the destroy coroutine starts, so CommonLogicData
            // no longer points at the player being destroyed.
            CommonLogicData.NpcPlayer = null;
            // Runs on the shared MainCoroutine runner, so the coroutine keeps going even if this
            // window is deactivated.
            MainCoroutine.mainCoroutine.StartCoroutine(m_mainPlayerBase1.DestroyPlayer());
        }

        m_MatchControl.ReleaseMusic();

        BackToWorldData backToWorldData = new BackToWorldData();
        backToWorldData.m_SecondFlagToWorld = m_SecondFlagData;
        MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.BackToWorld(UIFlag.UI_World, backToWorldData));
    }

    void OnClickSkip()
    {
        GuideToWorld();
    }

    void OnClickSetting()
    {
        m_GuideBtnSetting.SetActive(false);
        m_GuideSetting.SetActive(true);
        UIMgr.ShowUISync(LoveDance.Client.Common.UIFlag.UI_AllGameSetting, SettingType.Guide);
    }

    void OnClickHideSetting()
    {
        m_GuideSetting.SetActive(false);
        UIMgr.HideUI(LoveDance.Client.Common.UIFlag.UI_AllGameSetting);
        // Closing the settings resumes the dialogue at the next entry, just as the continue button
        // does.
        OnClickContinue();
    }


}
