/***************************************
 * 描述：游戏设置界面控制
 * 时间：20160114
 * **************************************/

using UnityEngine;
using System.Collections;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network.Login;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Logic.GameSetting;
using LoveDance.Client.Common;
using System.Collections.Generic;
using LoveDance.Client.Network;

/// <summary>
/// Settings window with three tabs (Env, Guide, Down), each paired with a checkbox and a sub-panel.
/// The tab handlers show or hide their panel and record the last tab turned on, and the window also
/// places the new-guide arrow and shows the unread-feedback mark.
/// </summary>
public class AllSettingUI_Control : UIWnd
{
    [SerializeField]
    private UIViewGuide_Ctrl m_ViewGuid;

    [SerializeField]
    private UIGameSetting_Control m_GameSetting;

    [SerializeField]
    private UIDownload_Ctrl m_DownloadCtrl;

    [SerializeField]
    private UIGrid m_ButtonGrid;
    [SerializeField]
    private UICheckboxExtern m_GameEnvirementChk;

    [SerializeField]
    private UIDraggablePanel m_BtnDragPanel;

    [SerializeField]
    private UICheckboxExtern m_GameGuideChk;

    [SerializeField]
    private UICheckboxExtern m_GameDownChk;

    [SerializeField]
    private GameObject m_btnAccountMgr;

    [SerializeField]
    private GameObject m_btnFeedback;

    [SerializeField]
    private UISprite m_FeedBack;

    [SerializeField]
    private Transform m_NewGuideModeDock;
    [SerializeField]
    private Transform m_NewGuideArrowCloseDock;

    /// <summary>
    /// Shared signature of the three tab handlers; the flag says whether the tab is being turned on
    /// (true) or off (false).
    /// </summary>
    private delegate void OnGameCheckDelegate(bool isCheck);

    /// <summary>
    /// Last tab turned on; only SetCurrentType with true changes it, and OnHideWnd puts it back to
    /// Env.
    /// </summary>
    private SettingType m_CurrentType;

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so this map must be filled exactly once, which
    /// OnAwake does.
    /// </summary>
    private IDictionary<SettingType, OnGameCheckDelegate> m_DicGameMethod = new Dictionary<SettingType, OnGameCheckDelegate>();

    public SettingType CurrentType
    {
        get
        {
            return m_CurrentType;
        }
    }

    /// <summary>
    /// Must run before InitSetting; with an empty map GetByType returns null and an already-checked
    /// tab would show no panel.
    /// </summary>
    public override void OnAwake()
    {
        m_DicGameMethod.Add(SettingType.Env, OnGameSetting);
        m_DicGameMethod.Add(SettingType.Guide, OnViewGuid);
        m_DicGameMethod.Add(SettingType.Down, OnDownLoad);
    }

    /// <summary>
    /// Scans the map entry by entry; a type with no handler gives null, which InitSetting treats as
    /// nothing to call.
    /// </summary>
    private OnGameCheckDelegate GetByType(SettingType settingType)
    {
        foreach (var item in m_DicGameMethod)
        {
            if (settingType == item.Key)
            {
                return item.Value;
            }
        }

        return null;
    }

    public override void OnShowWnd(WndData wndData)
    {
        InitWnd(wndData);
    }

    /// <summary>
    /// Each show adds the Feedback listener once and OnHideWnd removes it once, so the two calls
    /// must stay paired.
    /// </summary>
    private void InitWnd(WndData wndData)
    {
        InitBtn();

        InitSetting(wndData);

        // 监听玩家是否有反馈未读信息
        Messenger<bool>.AddListener("Feedback", ShowFeedbackMark);
        // The mark's starting state comes from stored data; later changes arrive through the
        // Feedback message.
        m_FeedBack.gameObject.SetActive(GameSettingData.IsShowFeedback);
        m_bReadyShow = true;

        ShowNewGuideArrow();
    }

    private void InitBtn()
    {
        // Both buttons start hidden each time the window opens; no code in this class turns them
        // on.
        m_btnFeedback.SetActive(false);
        m_btnAccountMgr.SetActive(false);
    }

    public override void OnHideWnd()
    {
        // Resets the recorded tab so CurrentType reads Env while the window is hidden.
        m_CurrentType = SettingType.Env;
        StopCoroutine("InitWnd");
        Messenger.Broadcast("UI_AllGameSetting_UnloadAtlas");
        Messenger<bool>.RemoveListener("Feedback", ShowFeedbackMark);
    }

    void InitSetting(WndData wndData)
    {
        SettingType settingType = SettingType.Env;

        // ExData is unboxed with an int cast, so it must hold a boxed int or int-based enum value.
        // With null wndData or null ExData the Env tab opens; for example, ExData =
        // (int)SettingType.Down opens the download tab.
        if (null != wndData && null != wndData.ExData)
        {
            settingType = (SettingType)((int)wndData.ExData);
        }

        UICheckboxExtern checkExtern = GetCheckExtern(settingType);
        // An already-checked box gets its handler called directly with true; an unchecked box is
        // only switched on here.
        if (checkExtern.isChecked)
        {
            OnGameCheckDelegate onGameCheckDelegate = GetByType(settingType);
            if (null != onGameCheckDelegate)
            {
                onGameCheckDelegate(true);
            }
        }
        else
        {
            checkExtern.CheckedInstantly = true;
        }
    }

    private UICheckboxExtern GetCheckExtern(SettingType settingType)
    {
        // Any value outside the three known types falls back to the environment checkbox, but
        // GetByType finds no handler for it, so InitSetting then calls nothing.
        switch (settingType)
        {
            case SettingType.Env:
                {
                    return m_GameEnvirementChk;

                }
            case SettingType.Guide:
                {
                    return m_GameGuideChk;
                }
            case SettingType.Down:
                {
                    return m_GameDownChk;
                }
            default:
                {
                    return m_GameEnvirementChk;
                }
        }
    }

    void OnGameSetting(bool isChecked)
    {
        m_GameSetting.ShowGameSetting(isChecked);
        SetCurrentType(isChecked, SettingType.Env);
        // This handler and OnDownLoad refresh the guide arrow; the guide-tab handler below does
        // not.
        ShowNewGuideArrow();
    }

    void OnViewGuid(bool isChecked)
    {
        m_ViewGuid.ShowViewGuide(isChecked);
        SetCurrentType(isChecked, SettingType.Guide);
    }

    void OnDownLoad(bool isChecked)
    {
        m_DownloadCtrl.ShowDownload(isChecked);
        SetCurrentType(isChecked, SettingType.Down);
        ShowNewGuideArrow();
    }

    public void SetCurrentType(bool isChecked, SettingType settingType)
    {
        // Unchecking is ignored, so turning a tab off never clears the recorded type; the last tab
        // turned on wins.
        if (isChecked)
        {
            m_CurrentType = settingType;
        }
    }

    private void OnClickCloseBtn()
    {
		UIMgr.HideUI(UIID);
        Messenger.Broadcast("NewGuide_ShowGuideArrow");
    }

	private void OnClick_Feedback()
	{
		GlobalFunc.ShowFeedback(ThirdData.m_AccountId, ThirdData.m_ServerId);
		// Clears the stored flag that InitWnd reads to show the unread mark.
		GameSettingData.SetShowData (false);
		UIMgr.HideUI (UIID);
	}

	private void OnClick_AccountMgr()
	{
		GlobalFunc.ShowAccountMgr (ThirdPlatformFlag.s_PUID);
		UIMgr.HideUI (UIID);
	}

    void ShowFeedbackMark(bool isShow)
    {
        m_FeedBack.gameObject.SetActive(isShow);
    }

    void ShowNewGuideArrow()
    {
        // Both branches need guide step GuideViewGuideTradition. A quest state below 4 points the
        // arrow bottom-to-top at the mode dock, exactly 4 points it left-to-right at the close
        // dock, and above 4 attaches nothing. Example: state 2 uses the mode dock.
        if (NewGuideData.m_GuideQuestState < 4 && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideModeDock, GuideArrowDir.B2T);
        }

        if(NewGuideData.m_GuideQuestState == 4 && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideArrowCloseDock, GuideArrowDir.L2R);
        }
    }

    void HideNewGuideArrow()
    {
        // Detaches only during the same guide step that ShowNewGuideArrow checks.
        if(NeedShowGuide())
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
    }

    bool NeedShowGuide()
    {
        return NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideViewGuideTradition;
    }

	void OnClick_SwitchPlayer()
	{
		string tip = SystemTips.GetTipsContent ("All_SwitchPlayer");
		TipsBoxMgr.ShowYesNoTipsBox (tip, OnSwitchPlayer, null);
	}

	void OnSwitchPlayer()
	{
		// The flag is set before the logout request is sent, and the platform switch-account
		// message follows the request.
		ThirdPlatformFlag.s_bSwitchPlayer_ID = true;
		LoveDance.Client.Network.Login.GameMsg_C2S_PlayerLogout req = new global::LoveDance.Client.Network.Login.GameMsg_C2S_PlayerLogout();
		NetworkMgr.SendMsg (req);
        if (ThirdPlatformFlag.s_bSwitchPlayer_ID)
        {
            Debug.Log("============Message 6");
			PCommonLogic.SendPlatformMessage (PEventMessage.SwitchAccount);
        }
	}

	/// <summary>
	/// 个人信息
	/// </summary>
	void OnClick_AccountInfo()
	{
		GlobalFunc.SendPlatformUnityMsg (3);
		UIMgr.HideUI (UIID);
	}
}
