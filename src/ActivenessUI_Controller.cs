/*
 * Drives the daily activeness window: a list of task items and a bar of reward boxes, each box
 * handled by an ActivenessReward. Showing the window only sends a data request. The response
 * reaches HandleNetEvent, which builds the items and boxes and places the score marker and
 * progress bar by DayActiveness / TotalActiveness before setting ReadyShow. Clicking a box that is
 * unlocked but unclaimed sends a claim request. Its response refreshes that box and opens the
 * reward window. CurrentSelectedRewardIndex is shared state: boxes set it on click, and it is read
 * when the reward view closes to decide which box to refresh. Hiding destroys every created box
 * and item, so each showing rebuilds from fresh server data.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.Activeness;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Common.Messengers;

public class ActivenessReward : MonoBehaviour
{
    [SerializeField]
    private UILabel m_Label = null;
    [SerializeField]
    private UIImageButton m_RewardBoxButton = null;
    [SerializeField]
    private GameObject m_CanReceiveAnimObj = null;

    private enum ERewardStatus
    {
        Locked,
        UnlockedReceived,
        UnlockedNotReceived,
    }

    public ActivenessUI_Controller ActivenessViewCtrl { get; set; }
    public ActivenessRewardInfo RewardInfo { get; set; }

    /// <summary>
    /// Derived on each read from the stored RewardInfo and the current DayActiveness: Locked when
    /// MinActiveness exceeds it, otherwise the Recived flag decides. Example: MinActiveness 60 with
    /// DayActiveness 45 gives Locked; with DayActiveness 80 and Recived false it gives
    /// UnlockedNotReceived. The final Locked is returned only if none of the branches matched.
    /// </summary>
    private ERewardStatus RewardStatus
    {
        get
        {
            if (RewardInfo.MinActiveness > ActivenessData.DayActiveness)
            {
                return ERewardStatus.Locked;
            }
            else if (RewardInfo.MinActiveness <= ActivenessData.DayActiveness && !RewardInfo.Recived)
            {
                return ERewardStatus.UnlockedNotReceived;
            }
            else if (RewardInfo.MinActiveness <= ActivenessData.DayActiveness && RewardInfo.Recived)
            {
                return ERewardStatus.UnlockedReceived;
            }
            return ERewardStatus.Locked;
        }
    }

    public void UpdateView()
    {
        // RewardInfo is re-read from ActivenessData by index, so the status and sprite reflect the
        // latest claim flag rather than the object assigned at creation.
        if (RewardInfo != null && ActivenessData.HasRewardItem(RewardInfo.Index))
        {
            RewardInfo = ActivenessData.GetRewardByIndex(RewardInfo.Index);

            if (m_Label != null && m_RewardBoxButton != null)
            {
                ResetRewardLabel();
                ResetRewardBoxSprite();
            }
            else
            {
                Debug.LogError("ActivenessReward update view error !");
            }
        }
        else
        {
            Debug.LogError("ActivenessReward don't has reward!");
        }
    }

    public void OnClickBtn()
    {
        if (RewardInfo != null && ActivenessViewCtrl != null)
        {
            // The selection is recorded before acting, so OnShowRewardView can later tell which
            // box the reward view was opened for.
            ActivenessViewCtrl.CurrentSelectedRewardIndex = RewardInfo.Index;

            switch (RewardStatus)
            {
                // A locked box only previews its contents, with money amounts and the required
                // activeness passed to the reward window.
                case ERewardStatus.Locked:
                    RewardWndParam para = new RewardWndParam();
                    para.m_type = RewardWndType.ActivenessRewardDetail;
                    para.m_str = SystemTips.GetTipsContent("Activeness_RewardDetail_Title");
                    para.m_rewards = RewardInfo.RewardElemList;
                    para.AddMoney(Money_Type.GoldCoin, RewardInfo.Money);
                    para.AddMoney(Money_Type.MBbind, RewardInfo.BindMCoin);
                    para.m_ReservedData = RewardInfo.MinActiveness.ToString();
                    UIMgr.ShowUISync(UIFlag.UI_Reward, para);
                    break;
                // The claim result is handled by ActivenessUI_Controller.HandleNetEvent, which
                // refreshes this box through UpdateReward.
                case ERewardStatus.UnlockedNotReceived:
                    NetworkMgr.SendMsg(new GameMsg_C2S_GetActivenessReward() { Index = RewardInfo.Index });
                    MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetActivenessRewardRes);
                    break;
                // An already claimed box does nothing when clicked.
                case ERewardStatus.UnlockedReceived:
                    break;
                default:
                    break;
            }
        }
    }

    public void DestroySelf()
    {
        // Destroys the whole box object; ActivenessUI_Controller.ClearActiveness calls this for
        // every box when the window is hidden.
        Destroy(this.gameObject);
    }

    private void OnEnable()
    {
        // The listener is registered only while the box is enabled and removed in OnDisable, so
        // hidden or destroyed boxes get no callbacks.
        Messenger<bool>.AddListener("ShowRewardViewInRanking", OnShowRewardView);
    }
    private void OnDisable()
    {
        Messenger<bool>.RemoveListener("ShowRewardViewInRanking", OnShowRewardView);
    }

    private void ResetRewardLabel()
    {
        m_Label.text = RewardInfo.MinActiveness.ToString();

        // Label colour follows the box index for indexes 0–3; any other index falls back to white.
        switch (RewardInfo.Index)
        {
            case 0:
                m_Label.color = CommonFunc.GetColorHelp(255f, 255f, 255f, 0, 0, 0);
                break;
            case 1:
                m_Label.color = CommonFunc.GetColorHelp(255f, 173f, 46f, 0, 0, 0);
                break;
            case 2:
                m_Label.color = CommonFunc.GetColorHelp(56f, 255f, 46f, 0, 0, 0);
                break;
            case 3:
                m_Label.color = CommonFunc.GetColorHelp(46f, 255f, 237f, 0, 0, 0);
                break;
            default:
                m_Label.color = CommonFunc.GetColorHelp(255f, 255f, 255f, 0, 0, 0);
                break;
        }
    }

    private void ResetRewardBoxSprite()
    {
        if (m_RewardBoxButton != null)
        {
            // Sprite names are 1-based, e.g. index 2 gives "hy_gift3", and "hy_gift3_0" once
            // claimed.
            string spriteName = "hy_gift" + (RewardInfo.Index + 1);
            if (RewardStatus == ERewardStatus.UnlockedReceived)
            {
                spriteName = spriteName + "_0";
            }
            // The same sprite is used for every button state, so hovering, pressing or disabling
            // does not change the box's look.
            m_RewardBoxButton.normalSprite = spriteName;
            m_RewardBoxButton.hoverSprite = spriteName;
            m_RewardBoxButton.pressedSprite = spriteName;
            m_RewardBoxButton.disabledSprite = spriteName;
            m_RewardBoxButton.target.spriteName = spriteName;

            // Only a claimed box is disabled; locked boxes stay clickable so they can show their
            // detail preview.
            m_RewardBoxButton.isEnabled = (RewardStatus != ERewardStatus.UnlockedReceived);
            // The attention animation plays only while the reward can be claimed.
            m_CanReceiveAnimObj.SetActive(RewardStatus == ERewardStatus.UnlockedNotReceived);
        }
        else
        {
            Debug.LogError("RewardBoxButton cannot be null !");
        }
    }

    private void OnShowRewardView(bool showOrNot)
    {
        // Refreshes only when the reward view is closing, this box is the one last clicked and its
        // status already reads as claimed.
        if (!showOrNot && ActivenessViewCtrl.CurrentSelectedRewardIndex == RewardInfo.Index &&  RewardStatus == ERewardStatus.UnlockedReceived)
        {
            UpdateView();
        }
    }
}

public class ActivenessUI_Controller : UIWnd
{
    [SerializeField]
    private GameObject m_ActivenessItemObj = null;
    [SerializeField]
    private UIDraggablePanel m_ItemsListDragPanel = null;
    [SerializeField]
    private UIGrid m_ItemsListGrid = null;
    [SerializeField]
    private GameObject m_RewardItemObj = null;
    [SerializeField]
    private GameObject m_RewardLineObj = null;
    [SerializeField]
    private GameObject m_RewardsListObj = null;
    [SerializeField]
    private GameObject m_CurrentScoreObj = null;
    [SerializeField]
    private UILabel m_CurrentScoreLabel = null;
    [SerializeField]
    private UISprite m_ProgressSprite = null;

    /// <summary>
    /// Task item controls by condition; Dictionary.Add throws if the data holds the same condition
    /// twice.
    /// </summary>
    private Dictionary<EActivenessCondition , ActivenessItem> m_ItemCtrlsDic = new Dictionary<EActivenessCondition,ActivenessItem>();
    /// <summary>
    /// Reward box controls by reward index, used by UpdateReward to find the box a claim response
    /// refers to.
    /// </summary>
    private Dictionary<ushort, ActivenessReward> m_RewardCtrlsDic = new Dictionary<ushort , ActivenessReward>();

    public ushort CurrentSelectedRewardIndex { get; set; }

    public override void OnAwake()
    {
        CurrentSelectedRewardIndex = 0;
        base.OnAwake();
    }
    public override void OnHideWnd()
    {
        // Clearing on hide forces the next showing to rebuild from a fresh server response.
        ClearActiveness();

        // The flag makes this broadcast happen once; DONT_REQUIRE_LISTENER lets it go out even
        // when nothing listens.
        if (!ActivenessData.HasOpenActiveness)
        {
            ActivenessData.HasOpenActiveness = true;
            Messenger.Broadcast("HAS_OPEN_ACTIVENESS", MessengerMode.DONT_REQUIRE_LISTENER);
        }

        base.OnHideWnd();
    }
    public override void OnShowWnd(WndData wndData)
    {
        // Nothing is built here; the window content is created in HandleNetEvent when the data
        // response arrives.
        GameMsg_C2S_GetActivenessData msg = new GameMsg_C2S_GetActivenessData();
        NetworkMgr.SendMsg(msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetActivenessDataRes);
    }
    public void HandleCloseEvent()
    {
        // Clearing here before hiding means the clear in OnHideWnd then runs on empty dictionaries
        // and does nothing.
        ClearActiveness();
        UIMgr.HideUI(UIID);
    }
    /// <summary>
    /// Sends the player toward the screen where the given condition can be fulfilled; unknown
    /// conditions only log a warning.
    /// </summary>
    public void OpenPage(EActivenessCondition condition)
    {
        switch (condition)
        {
            case EActivenessCondition.CheckIn:
                if (CSceneBehaviour.Current != null)
                {
                    WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
                    if (worldScene != null)
                    {
                        // Runs on the shared UI coroutine host, passing the sign-in flag, this
                        // window's ID and the world flag.
                        UICoroutine.uiCoroutine.StartCoroutine(worldScene.InBuilding(UIFlag.UI_Signin, UIID, UIFlag.UI_World));
                    }
                    else
                    {
                        Debug.LogError("ActivenessUI_Controller.OpenPage. worldScene can not be null");
                    }
                }
                else
                {
                    Debug.LogError("ActivenessUI_Controller.OpenPage. CSceneBehaviour.Current can not be null");
                }
                break;
            case EActivenessCondition.DiffModeMusic:
            case EActivenessCondition.MatchMusic:
                EnterLobby();
                break;
            case EActivenessCondition.Quest:
                // Quest and VIP screens are opened with this window's ID and the welfare flag.
                UIMgr.ShowUISync(UIFlag.UI_Quest, null, UIID, UIFlag.UI_Welfare);
                break;
            case EActivenessCondition.RewardVip:
                UIMgr.ShowUISync(UIFlag.UI_VIP, null, UIID, UIFlag.UI_Welfare);
                break;
            case EActivenessCondition.Stage:
                EnterLantern();
                break;
            case EActivenessCondition.Share:
                EnterStudioCreate();
                break;
            default:
                Debug.LogWarning("Invalid Activeness Condition : " + condition);
                break;
        }
    }

    private void ClearActiveness()
    {
        // Keys are copied into arrays for the loops; the dictionaries are emptied only after every
        // control has been told to destroy itself.
        ushort[] keys = m_RewardCtrlsDic.Keys.ToArray();
        for (int i = keys.Length - 1; i >= 0; i--)
        {
            m_RewardCtrlsDic[keys[i]].DestroySelf();
        }

        EActivenessCondition[] keys2 = m_ItemCtrlsDic.Keys.ToArray();
        for (int i = keys2.Length - 1; i >= 0; i--)
        {
            m_ItemCtrlsDic[keys2[i]].DestroySelf();
        }

        m_RewardCtrlsDic.Clear();
        m_ItemCtrlsDic.Clear();
    }
    private void HandleNetEvent(GameMsgBase msgBase)
    {
        if (msgBase != null)
        {
            System.Type msgType = msgBase.GetType();
            // Both registered message types share this handler, so the runtime type selects the
            // branch.
            if (msgType == typeof(GameMsg_S2C_GetActivenessDataRes))
            {
                InitItemsViewList();
                InitRewardsViewList();

                //Reset CurrentScoreLable and Progress
                if (m_CurrentScoreLabel != null && m_ProgressSprite != null && m_RewardLineObj != null)
                {
                    m_CurrentScoreLabel.text = ActivenessData.DayActiveness.ToString();
                    // The marker's x offset is the bar length scaled by the share of activeness
                    // earned; e.g. a bar scale of 400 with 60 of 120 activeness gives 200.
                    float dis = m_RewardLineObj.transform.localScale.x * ActivenessData.DayActiveness / (float)ActivenessData.TotalActiveness;
                    m_CurrentScoreObj.transform.localPosition = new Vector3(dis, m_CurrentScoreObj.transform.localPosition.y, m_CurrentScoreObj.transform.localPosition.z);
                    // With zero activeness the progress sprite is hidden instead of being scaled
                    // to zero width.
                    if (ActivenessData.DayActiveness != 0)
                    {
                        m_ProgressSprite.gameObject.SetActive(true);
                        Vector3 progressScale = m_ProgressSprite.transform.localScale;
                        m_ProgressSprite.transform.localScale = new Vector3(dis, progressScale.y, progressScale.z);
                    }
                    else
                    {
                        m_ProgressSprite.gameObject.SetActive(false);
                    }
                }
                else
                {
                    Debug.LogError("CurrentScoreLabel or ProgressSprite or RewardLineObj can't be null !");
                }
                // Finish preparing Activeness UI to show
                ReadyShow = true;

            }
            else if (msgType == typeof(GameMsg_S2C_GetActivenessRewardRes))
            {
                GameMsg_S2C_GetActivenessRewardRes msg = (GameMsg_S2C_GetActivenessRewardRes)msgBase;

                // A non-empty Error is ignored here: neither the box nor any window is updated.
                if (string.IsNullOrEmpty(msg.Error))
                {
                    // The box is refreshed first, then the reward window opens with the same
                    // fields as the locked preview but the receive type.
                    UpdateReward(msg.Index);

                    ActivenessRewardInfo info = ActivenessData.GetRewardByIndex(msg.Index);
                    RewardWndParam para = new RewardWndParam();
                    para.m_type = RewardWndType.ActivenessReceiveReward;
                    para.m_str = SystemTips.GetTipsContent("Activeness_RewardDetail_Title");
                    para.m_rewards = info.RewardElemList;
                    para.AddMoney(Money_Type.GoldCoin, info.Money);
                    para.AddMoney(Money_Type.MBbind, info.BindMCoin);
                    para.m_ReservedData = info.MinActiveness.ToString();
                    UIMgr.ShowUISync(UIFlag.UI_Reward, para);
                }
            }
            else
            {
                Debug.LogError("ActivenessUI net event type is invalid !");
            }
        }
        else
        {
            Debug.LogError("ActivenessUI net event GameMsgBase is null !! ");
        }
    }
    private void EnterLobby()
    {
        // Both welfare and activeness windows close before the lobby opens; without a current
        // WorldScene nothing further happens.
        UIMgr.HideUI(UIFlag.UI_Welfare);
        UIMgr.HideUI(UIFlag.UI_Activeness);

        if (CSceneBehaviour.Current != null)
        {
            WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (worldScene != null)
            {
                worldScene.EnterBuilding(UIFlag.UI_Lobby);
            }
        }
    }
    private void EnterLantern()
    {
        // A New package type prompts the package download, passing GlobalValue.PackageSize into
        // the tip, and stops here.
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[]{"", GlobalValue.PackageSize}),
                new CallBKNoData(GlobalFunc.ShowDownloadPackage), null);
            return;
        }
        // The lantern request goes out only when the MagicLamp function switch is on; the phone OS
        // is sent as a byte.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicLamp))
        {
            GameMsg_C2S_RequestLanternBaseInfo msg = new GameMsg_C2S_RequestLanternBaseInfo();

            msg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
            NetworkMgr.SendMsg(msg);
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetLanternBaseInfoResult);
        }
        else
        {
            string strTip = SystemTips.GetTipsContent("LanternNotOpen");

            TipsBoxMgr.ShowOKTipsBox(strTip, null);

        }
    }
    private void EnterStudioCreate()
    {
        UIMgr.HideUI(UIFlag.UI_Welfare);
        UIMgr.HideUI(UIFlag.UI_Activeness);

        if (CSceneBehaviour.Current != null)
        {
            WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (worldScene != null)
            {
                worldScene.EnterBuilding(UIFlag.UI_Studio_Create);
            }
        }
    }

    /// <summary>
    /// Each box sits on the bar at x = bar length × MinActiveness / TotalActiveness; e.g. 400 × 30
    /// / 120 = 100. The score marker uses the same formula, so it reaches a box exactly when
    /// DayActiveness equals that box's threshold.
    /// </summary>
    private void InitRewardsViewList()
    {
        if (m_RewardItemObj != null && m_RewardLineObj != null && m_RewardsListObj != null)
        {
            List<ActivenessRewardInfo> rewardsInfos = ActivenessData.GetActivenessRewardsList();
            float lineLength = m_RewardLineObj.transform.localScale.x;

            int num = rewardsInfos.Count;
            for (int i = 0; i < num; i++)
            {
                ActivenessRewardInfo rewardInfo = rewardsInfos[i];

                GameObject rewardInstantiatedObj = (GameObject)GameObject.Instantiate(m_RewardItemObj);
                if (rewardInstantiatedObj != null)
                {
                    rewardInstantiatedObj.name = "RewardItem" + (i + 1);
                    rewardInstantiatedObj.transform.parent = m_RewardsListObj.transform;
                    rewardInstantiatedObj.transform.localPosition = new Vector3(lineLength * rewardInfo.MinActiveness / (float)ActivenessData.TotalActiveness, 0, 0);
                    // Copies the template's scale, since parenting a fresh instance does not match
                    // it.
                    rewardInstantiatedObj.transform.localScale = m_RewardItemObj.transform.localScale;

                    ActivenessReward activenessReward = rewardInstantiatedObj.GetComponent<ActivenessReward>();
                    if (activenessReward != null)
                    {
                        activenessReward.RewardInfo = rewardInfo;
                        activenessReward.ActivenessViewCtrl = this;
                        activenessReward.UpdateView();

                        GlobalFunc.SetFont(activenessReward.gameObject);
                        m_RewardCtrlsDic.Add(rewardInfo.Index, activenessReward);
                    }
                    else
                    {
                        // An instance without an ActivenessReward is destroyed and left out of the
                        // dictionary.
                        Destroy(rewardInstantiatedObj);
                    }
                }
            }
        }
        else
        {
            Debug.LogError("ActivenessUI InitRewardsViewList Null Error !");
        }
    }
    /// <summary>
    /// Items are parented to the grid with zero position and unit scale, then repositionNow has the
    /// grid lay them out.
    /// </summary>
    private void InitItemsViewList()
    {
        if (m_ActivenessItemObj != null && m_ItemsListGrid != null && m_ItemsListDragPanel != null)
        {
            List<ActivenessItemInfo> itemsInfos = ActivenessData.GetActivenessItemsList();

            for (int i = 0; i < itemsInfos.Count; i++)
            {
                ActivenessItemInfo itemInfo = itemsInfos[i];

                GameObject itemInstantiatedObj = (GameObject)GameObject.Instantiate(m_ActivenessItemObj);
                if (itemInstantiatedObj != null)
                {
                    ActivenessItem activenessItem = itemInstantiatedObj.GetComponent<ActivenessItem>();
                    if (activenessItem != null)
                    {
                        itemInstantiatedObj.name = "ActivenessItem" + (i + 1);
                        itemInstantiatedObj.transform.parent = m_ItemsListGrid.transform;
                        itemInstantiatedObj.transform.localPosition = Vector3.zero;
                        itemInstantiatedObj.transform.localScale = Vector3.one;
                        activenessItem.ActivenessItemInfo = itemInfo;
                        activenessItem.ActivenessViewCtrl = this;
                        // Each item gets the list's drag panel.
                        activenessItem.SetDragPanel(m_ItemsListDragPanel);
                        activenessItem.UpdateView();

                        GlobalFunc.SetFont(activenessItem.gameObject);
                        m_ItemCtrlsDic.Add(itemInfo.Condition, activenessItem);
                    }
                    else
                    {
                        Destroy(itemInstantiatedObj);
                    }
                }
            }

            m_ItemsListGrid.repositionNow = true;
        }
        else
        {
            Debug.LogError("ActivenessUI InitItemsViewList Null Error !");
        }
    }
    private void Start()
    {
        // Both response types are routed to HandleNetEvent, which tells them apart by runtime
        // type.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetActivenessDataRes, HandleNetEvent);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetActivenessRewardRes, HandleNetEvent);
    }
    private void UpdateReward(ushort index)
    {
        // Only boxes built from the last data response can be refreshed; an unknown index just
        // logs an error.
        if (m_RewardCtrlsDic.ContainsKey(index))
        {
            ActivenessReward activeReward = m_RewardCtrlsDic[index];
            activeReward.UpdateView();
        }
        else
        {
            Debug.LogError("Update Reward Error : invalid index !");
        }
    }
}
