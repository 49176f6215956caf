/*
 * Drives the monthly sign-in window. Showing it sends a check-in info request, and the reply fills
 * the month label and builds the day list from SigninData through SigninUI_ItemList. A click on a
 * day item calls RequestSign, which sends a check request for a signable day or shows the reward's
 * intro for a day not yet reachable. A success reply refreshes that day's tags and shows a reward
 * tip, and a failure reply maps its error id to a tip. Network handlers are registered once in
 * Start, while the new-guide listener is added on show and removed on hide.
 */
using UnityEngine;
using LoveDance.Client.Logic.Signin;
using LoveDance.Client.Network;
using LoveDance.Client.Network.SignIn;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.Item;
using GuideArrow = LoveDance.Client.Logic.GuideArrow;

/// <summary>
/// Sign in UI control, request sign in when openning the sign in UI, and show all text on the sign in UI.
/// </summary>
public class SigninUI_Control : UIWnd
{
    // umg variables
    [SerializeField] private UILabel m_lblMonth = null;
    //  Help Control
    [SerializeField] private Glob_HelpCtrl m_HelpCtrl = null;
    //  Signin item list
    [SerializeField] private SigninUI_ItemList m_ItemList = null;
    /// <summary>
    /// Grid whose cell height gives the row height SetPanelPos uses to scroll the day list.
    /// </summary>
    [SerializeField] private UISimpleGrid m_ItemGrid = null;

    /// <summary>
    /// Anchor for the guide arrow beside the close button; the TL and BR transforms mark the
    /// corners passed on when the guide blocks input.
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideCloseDock = null;
    [SerializeField]
    private Transform m_NewGuideCloseDockTL = null;
    [SerializeField]
    private Transform m_NewGuideCloseDockBR = null;

    /// <summary>
    /// Scroll panel holding the day list; SetPanelPos resets its position and clip offset, then
    /// moves it.
    /// </summary>
    [SerializeField] private UIDraggablePanel m_DraggablePanel = null;

    /// <summary>
    /// Camera that turns the guide corner transforms into screen points; day items read it through
    /// MainCamera.
    /// </summary>
    [SerializeField]
    private Camera m_MainCamera;


    /// <summary>
    /// Exposed so day items can ask the list to recheck the current day's sign effect while
    /// dragging.
    /// </summary>
    public SigninUI_ItemList UIItemList
    {
        get { return m_ItemList; }
    }

    public Camera MainCamera
    {
        get { return m_MainCamera; }
    }
    // Add net msg processor
    void Start(){
        // Registered once for the component rather than on each show, so each reply type reaches
        // this window whenever it arrives.
        NetObserver.AddNetMsgProcessor( (int)GameMsgType.MSG_S2C_GetCheckInInfoResult, OnGetSigninInfoRes);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_CheckInSuc, OnGetSigninSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_CheckInFail, OnGetSigninFail);
    }

   
    // If open the ui, request the net to sign in
    public override void OnShowWnd( WndData wndData )
    {
        // send request
        GameMsg_C2S_GetCheckInfo msg = new GameMsg_C2S_GetCheckInfo();
        NetworkMgr.SendMsg(msg);
        // The list is only built when this reply arrives and OnGetSigninInfoRes runs.
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetCheckInInfoResult);
       
        // Paired with the RemoveListener in OnHideWnd, so each show adds one listener.
        Messenger.AddListener("NewGuide_ShowGuideArrow_SignedClose", ShowNewGuideArrow);
    }

    // If close the ui, remove the item of list
    public override void OnHideWnd()
    {
        // Returns all day items to the cache so the next show rebuilds them from fresh data.
        m_ItemList.DestroyAllItem();
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_SignedClose", ShowNewGuideArrow);
        base.OnHideWnd();
    }

    // send sign msg to server
    public void RequestSign( int itemId )
    {
        // itemId is the day item's index into SigninData.m_SigninParamList; indexes at or beyond
        // the count do nothing.
        if(itemId < SigninData.m_SigninParamList.Count)
        {
            SigninParam signinAward = SigninData.m_SigninParamList[itemId];
            if (signinAward != null)
            {
                CItemInfo itemInfo;
                SigninState state = signinAward.m_SigninState;
                SigninRewardType type = signinAward.m_RewardType;
                // Only a day in the Sign state is sent to the server; NotYet days show the
                // reward's description, and signed days do nothing.
                if(state == SigninState.Sign)
                {
                    GameMsg_C2S_Check msg = new GameMsg_C2S_Check();
                    // The server identifies the day by m_nDayId, not by the list index.
                    uint nDayId = 0u;

                    if (signinAward != null)
                    {
                        nDayId = signinAward.m_nDayId;
                    }
                    else
                    {
                        Debug.LogError("Signin Param is null , please check");
                    }
                    msg.m_nDayId = nDayId;
                    NetworkMgr.SendMsg(msg);
                    // Waits for either outcome; OnGetSigninSuc or OnGetSigninFail then handles the
                    // reply.
                    MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_CheckInSuc, GameMsgType.MSG_S2C_CheckInFail);
                }
                else if(state == SigninState.NotYet)
                {
                    if (signinAward != null)
                    {
                        
                        if (signinAward.m_Item != null)
                        {
                            // Static item data supplies the intro text shown in the tip for cloth
                            // and prop rewards.
                            itemInfo = ItemDataMgr.GetByID(signinAward.m_Item.m_nItemID);
                            if (type == SigninRewardType.Cloth)
                            {
                                if (itemInfo != null)
                                {
                                    TipsBoxMgr.ShowOKTipsBox(itemInfo.m_strIntro);
                                }
                                else
                                {
                                    Debug.LogError(itemId + ":itemInfo didn't find please check ID: " + signinAward.m_Item.m_nItemID);
                                }
                            }
                            else if(type == SigninRewardType.Prop)
                            {
                                if (itemInfo != null)
                                {
                                    TipsBoxMgr.ShowOKTipsBox(itemInfo.m_strIntro);
                                }
                                else
                                {
                                    Debug.LogError(itemId + ":itemInfo didn't find please check ID: " + signinAward.m_Item.m_nItemID);
                                }
                            }
                            else if (type == SigninRewardType.Money || type == SigninRewardType.BindCoin)
                            { 
                            }
                            else
                            {
                                // Money and BindCoin rewards have no intro to show, so only other
                                // types reach this log.
                                Debug.LogError(itemId + ":Signin Reward Type error, Type: " + type);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("Signin Param is null , please check Item Id: " + itemId);
                    }
                }
            }
        }
    }

    // Init signin item list
    private void InitSigninItemList()
    {
        // SigninData must already hold the info reply's list; when it is null nothing is built,
        // but the window is still marked ready.
        if (SigninData.m_SigninParamList != null)
        {
            m_ItemList.InitItemList(SigninData.m_SigninParamList);
            SetPanelPos();
        }
        else
        {
            Debug.LogError("DailyAwards or DailyStates in SigninData is empty, when InitSigninItemList, please check.");
        }
        // Set in both branches, so the window is marked ready to show even when no list was built.
        m_bReadyShow = true;
    }

    /// <summary>
    /// Scrolls the list so the row holding the next day to sign is at the top, clamped so the last
    /// row never rises above the bottom of the panel. Example: a 400-high clip with 100-high cells
    /// gives maxLine 4; 31 days give dayCountLine 5; 21 signed days give alreadyLine 3, and since 4
    /// + 3 &gt; 5 it is clamped to 5 - 4 = 1, so the panel moves up one cell.
    /// </summary>
    private void SetPanelPos()
    {
        float CellHeight = (float)m_ItemGrid.CellHeight;
        UIPanel panel = m_DraggablePanel.panel;
        Vector4 originalRange = panel.clipRange;
        

        // Position and clip offset are reset first, so the move below is measured from the top
        // rather than from the last scroll.
        m_DraggablePanel.transform.localPosition = Vector3.zero;
        panel.clipRange = new Vector4(0, 0, originalRange.z, originalRange.w);
        float height = 0;
        if (panel != null)
        {
            height = panel.clipRange.w;
        }
        // Rows that fit in the visible clip height, rounded down.
        uint maxLine = (uint)(height / CellHeight) ;
        // Seven days per row, so this is the number of fully signed rows.
        uint alreadyLine = SigninData.AlreadySigned / 7;
        uint dayCountLine = 0;
        // Rows needed for all days, rounding a partial last row up.
        if (SigninData.Days % 7 == 0)
        {
            dayCountLine = SigninData.Days / 7;
        }
        else
        {
            dayCountLine = SigninData.Days / 7 + 1;
        }
        if (maxLine + alreadyLine > dayCountLine)
        {
            alreadyLine = dayCountLine > maxLine ? dayCountLine - maxLine : 0u;
        }
        m_DraggablePanel.MoveRelative(Vector3.up * CellHeight * alreadyLine, true);
    }

    // Receive the net message , and refresh the UI item
    private void OnGetSigninSuc(GameMsgBase msg)
    {
        GameMsg_S2C_CheckInSuc realMsg = ((GameMsg_S2C_CheckInSuc)msg);
        if (realMsg != null)
        {
            uint dayId = realMsg.m_nDayId;
            // Maps the server's day id back to the list index the day items use.
            int itemId = SigninData.GetIdByDayIdInAwards(dayId);
            SigninState state = SigninState.None;
            // If the index is out of range, the state stays None when passed to the item list.
            if (itemId < SigninData.m_SigninParamList.Count)
            {
                SigninParam sigAward = SigninData.m_SigninParamList[itemId];
                if (sigAward != null)
                {
                    state = sigAward.m_SigninState;
                }
            }
            else
            {
                Debug.LogError("Index of Signin States is out of range. Id:" + itemId + ", Count:"
                    + SigninData.m_SigninParamList.Count);
            }
            m_ItemList.UpdateItemById(itemId, state);
            // Drops the current-day item so later drags stop toggling its sign effect.
            m_ItemList.ClearCurSigninItem();
            RewardItemElem rewardItem = realMsg.m_Item;
            uint money = realMsg.m_nMoney;
            uint bindCoin = realMsg.m_nBindCoin;
            CItemInfo itemCloth;
            string tipsContent = null;
            // The reward type comes from the reply's money, bind coin and item fields rather than
            // from the stored day data.
            SigninRewardType rewardType = SigninData.GetRewardType(realMsg.m_nMoney, realMsg.m_nBindCoin, realMsg.m_Item);
            if (rewardType == SigninRewardType.Cloth)
            {
                itemCloth = ItemDataMgr.GetByID(rewardItem.m_nItemID);
                // Cloth tips add the item's remaining lifetime as the last argument.
                tipsContent = SystemTips.GetTipsContent("Signin_GetDailyGiftSuc",
                    string.Empty, itemCloth.m_strName, GetValidStringByReward(rewardItem));
            }
            else if (rewardType == SigninRewardType.Prop)
            {
                itemCloth = ItemDataMgr.GetByID(rewardItem.m_nItemID);
                // Prop tips use the item count where cloth tips use the lifetime.
                tipsContent = SystemTips.GetTipsContent("Signin_GetDailyGiftSuc2",
                    string.Empty, itemCloth.m_strName, rewardItem.m_nCount.ToString());
                
            }
            else if (rewardType == SigninRewardType.Money)
            {
                tipsContent = SystemTips.GetTipsContent("Signin_GetDailyGiftSuc",
                    string.Empty, money.ToString(), SystemTips.GetTipsContent("Goods_Gold"));
            }
            else if (rewardType == SigninRewardType.BindCoin)
            {
                tipsContent = SystemTips.GetTipsContent("Signin_GetDailyGiftSuc",
                    string.Empty, bindCoin.ToString(), SystemTips.GetTipsContent("Goods_MbindCoin"));
            }
            else
            {
                Debug.LogError("Signin Success, but the type of reward error, Type:"+rewardType);
            }
            TipsBoxMgr.ShowOKTipsBox(tipsContent);
        }
    }

    /// <summary>
    /// Formats a lifetime in seconds as days and hours, or as hours and minutes when under one day;
    /// -1 means permanent and other negatives give an empty string. Example: 90061 seconds is 1 day
    /// (86400), and the remainder 3661 gives 1 hour, so the result is 1, the day word, 1 and the
    /// hour word.
    /// </summary>
    private string GetValidStringByReward( RewardItemElem item )
    {
        string validString = string.Empty;
        if (item != null)
        {
            int matune = item.m_nMatune;
            if (matune >= 0)
            {
                int day = matune / (3600 * 24);
                int hour = (matune % (3600 * 24)) / 3600;
                int minute = (matune % 3600) / 60;
                if (day > 0)
                {
                    validString = day.ToString() + SystemTips.GetTipsContent("ItemBag_Day") +
                    hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
                }
                else
                {
                    validString = hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour") +
                        minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
                }
            }
            else if (matune == -1)
            {
                validString = SystemTips.GetTipsContent("ItemBag_Forever");
            }
        }
        else
        {
            validString = string.Empty;
        }
        return validString;
    }

    private void OnGetSigninFail(GameMsgBase msg)
    {
        GameMsg_S2C_CheckInFail realMsg = ((GameMsg_S2C_CheckInFail)msg);
        if(realMsg != null)
        {
            // Error ids 1 to 3 each have their own tip text; any other id is only logged.
            if(realMsg.m_ErrorId == 1)
            {
                string content = SystemTips.GetTipsContent("Signin_FailError1");
                TipsBoxMgr.ShowOKTipsBox(content);
            }
            else if(realMsg.m_ErrorId == 2)
            {
                string content = SystemTips.GetTipsContent("Signin_FailError2");
                TipsBoxMgr.ShowOKTipsBox(content);
            }
            else if(realMsg.m_ErrorId == 3)
            {
                string content = SystemTips.GetTipsContent("Signin_FailError3");
                TipsBoxMgr.ShowOKTipsBox(content);
            }
            else
            {
                Debug.LogError("Sign In Error, Receive Error ID wrong, Id: " + realMsg.m_ErrorId);
            }
        }
    }

    private void OnGetSigninInfoRes(GameMsgBase msg)
    {
        // The month comes from the server time stored in SigninData by the info reply.
        m_lblMonth.text = SigninData.m_CurTime.Month.ToString();
        InitSigninItemList();
    }

    private void OnHelpClick()
    {
        // Help text comes from SigninData.
        m_HelpCtrl.SetHelp(null, SigninData.m_HelpText);
        m_HelpCtrl.Show();
    }

    private void OnClickCloseBtn()
    {
        // Closing leaves the building through the current world scene with this window's UIID;
        // without a scene or WorldScene component nothing happens.
        if (null != CSceneBehaviour.Current)
        {
            WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (worldScene)
            {
                worldScene.LeaveBuilding(UIID);
            }
        }
    }


    private void ShowNewGuideArrow()
    {
        // The close-button arrow shows only once the guide quest is accepted and during the
        // welfare step, while the day item's arrow shows only before acceptance.
        if (NewGuideData.m_GuideQuestState == (uint)NewGuideQuestState.AcceptQuest)
        {
            if (NeedShowGuide())
            {
                // In blocking mode the close dock's corners are converted to screen points and
                // passed with the anchor.
                if (NewGuideData.m_GuideBlocking)
                {
                    Vector3 tl = Vector3.zero, br = Vector3.zero;
                    tl = m_MainCamera.WorldToScreenPoint(m_NewGuideCloseDockTL.position);
                    br = m_MainCamera.WorldToScreenPoint(m_NewGuideCloseDockBR.position);

                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrow.GuideArrowDir.L2R, tl, br);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrow.GuideArrowDir.L2R);
                }
            }
        }
    }

    private bool NeedShowGuide()
    {
        return NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideGetWelfare;
    }
}
