/*
 * Drives the lucky-draw window. Showing it hides the exchange and preview subpanels, sends a sync
 * request and fills the intro text. The network handlers registered in Start then move the flow
 * on: a sync reply refreshes the buttons, prize grid and labels, and a draw success starts the
 * spring animation, whose finish callback opens the reward window. Failures show tip boxes.
 * m_CurDrawType carries the type chosen in DoDraw to the success handler, so each draw reply is
 * read against the last start button pressed. The exchange subpanel sends its requests through
 * RequestExchangeReward, and Update rewrites the reset countdown every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.LuckDraw;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.LuckDraw;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic;

public class LuckDrawUI_Control : UIWnd
{
    [SerializeField] private LuckDrawUI_Spring m_LuckDrawSpring;
    [SerializeField] private LuckDrawUI_Exchange m_LuckDrawExchange;
    [SerializeField] private LuckDrawUI_Preview m_LuckDrawPreview;
    [SerializeField] private LuckDrawUI_RecordList m_LuckDrawRecord;
    [SerializeField] private BoxCollider m_StartBlocking;
    [SerializeField] private UIImageButton m_StartBtn;
    [SerializeField] private UIImageButton m_StartBtnTen;
    [SerializeField] private UILabel m_LabelOnce;
    [SerializeField] private UILabel m_LabelIntro;
    [SerializeField] private UIDraggablePanel m_IntrolPanel;
    [SerializeField] private UILabel m_LabelResetTime;
    [SerializeField] private Transform m_ItemParent;
    [SerializeField] private UILabel m_LabelTips;
    [SerializeField] private UILabel m_CoinCount;
    /// <summary>
    /// Set by DoDraw and read when the draw success arrives. OnStartDraw sets it back to None once
    /// the animation has been started.
    /// </summary>
    private LuckDrawType m_CurDrawType;

    /// <summary>
    /// Both subpanels are hidden before the sync request goes out, so neither shows old content
    /// while the reply is awaited. OnShowLuckDrawInfo handles that reply.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        m_LuckDrawExchange.gameObject.SetActive(false);
        m_LuckDrawPreview.HidePreview();
        RequestLuckDrawData();
        InitIntroLabel();
        base.OnShowWnd(wndData);
    }

    private void InitIntroLabel()
    {
        m_LabelIntro.text = LuckDrawData.m_strLuckDrawIntro;
        m_IntrolPanel.ResetPosition();
    }

    /// <summary>
    /// The index comes from an exchange row. The wait ends on either the success or the failure
    /// reply, and each has its own handler registered in Start.
    /// </summary>
    public void RequestExchangeReward(int index)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_DoLuckExchange
        {
            m_Index = index
        });
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_DoLuckExchangeSuc, GameMsgType.MSG_S2C_DoLuckExchangeFail);
    }

    /// <summary>
    /// Start runs once per component, so these handlers are added once rather than on every showing
    /// of the window.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncLuckDrawRes, OnShowLuckDrawInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncLuckExchangeRes, OnShowLuckExchangeInfo);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoLuckDrawSuc, OnGetLuckDrawRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoLuckDrawFail, OnGetLuckDrawRewardFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoLuckExchangeSuc, OnGetExchangeRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoLuckExchangeFail, OnGetExchangeRewardFail);
    }

    private void RequestLuckDrawData()
    {
        var req = new GameMsg_C2S_SyncLuckDraw();
        NetworkMgr.SendMsg(req);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SyncLuckDrawRes);
    }

    /// <summary>
    /// Clears the input blocker and enables both start buttons only for a version of zero or more,
    /// so a version of -1 disables them. It then shows the prize grid, or a tip when there are no
    /// prizes. The drawType argument is not read here.
    /// </summary>
    private void SetLuckDrawInfo(LuckDrawType drawType)
    {
        m_StartBlocking.gameObject.SetActive(false);
        if (LuckDrawData.m_LuckDrawVersion >= 0)
        {
            m_StartBtn.isEnabled = true;
            m_StartBtnTen.isEnabled = true;
        }
        else
        {
            m_StartBtn.isEnabled = false;
            m_StartBtnTen.isEnabled = false;
        }
        if (LuckDrawData.m_LuckDrawItemList.Count > 0)
        {
            m_ItemParent.gameObject.SetActive(true);
            m_LabelTips.gameObject.SetActive(false);
            // SetLuckDrawItem returns an enumerator, so the grid may fill over several frames
            // after this method returns.
            StartCoroutine(m_LuckDrawSpring.SetLuckDrawItem());
        }
        else
        {
            m_ItemParent.gameObject.SetActive(false);
            m_LabelTips.gameObject.SetActive(true);
            m_LabelTips.text = SystemTips.GetTipsContent("LuckDraw_CreateRewardTips");
        }
        SetLabelStatus();
    }

    /// <summary>
    /// The single-draw label reads as free while at least one free chance remains. The coin count
    /// is refreshed too, which is why this runs after a sync, after a finished draw and after a
    /// successful exchange.
    /// </summary>
    private void SetLabelStatus()
    {
        if (LuckDrawData.m_FreeChance > 0)
        {
            m_LabelOnce.text = SystemTips.GetTipsContent("LuckDraw_Free");
        }
        else
        {
            m_LabelOnce.text = SystemTips.GetTipsContent("LuckDraw_Normal");
        }
        ShowMCoinInfo();
    }

    private void SetLuckExchangeInfo()
    {
        m_LuckDrawExchange.gameObject.SetActive(true);
        m_LuckDrawExchange.RefreshExchangeInfo();
    }

    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }

    /// <summary>
    /// Once LuckDrawData.m_AlreadySyncExchange is true, the cached list is shown directly.
    /// Otherwise a sync request is sent, and the panel opens when OnShowLuckExchangeInfo handles
    /// the reply.
    /// </summary>
    private void OnClickExchangeBtn()
    {
        if (LuckDrawData.m_AlreadySyncExchange)
        {
            SetLuckExchangeInfo();
        }
        else
        {
            GameMsg_C2S_SyncLuckExchange req = new GameMsg_C2S_SyncLuckExchange();
            NetworkMgr.SendMsg(req);
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SyncLuckExchangeRes);
        }
    }

    /// <summary>
    /// The free-use quest check reads m_FreeChance right after the request is sent, before any
    /// reply can change it.
    /// </summary>
    private void OnClickStartBtn()
    {
        DoDraw(LuckDrawType.Once);
        if (LuckDrawData.m_FreeChance > 0)
        {
            Messenger<uint>.Broadcast("QuestFunction", (uint)LoveDance.Client.Data.Quest.CompleteUseFunction.UF_UseLucky, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }

    /// <summary>
    /// The ten-draw is checked on the client first. If the card id is missing from the item table,
    /// only an error is logged and nothing is sent.
    /// </summary>
    private void OnClickStartBtnTen()
    {
        CItemInfo cartItem = ItemDataMgr.GetByID(LuckDrawData.m_CardId);
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (cartItem != null)
        {
            uint allItemNum = (uint)mainPlayer.RoleItem.GetAllItemTotalCount(LuckDrawData.m_CardId);
            // The player needs ten times the per-draw card count. For example, with m_CardCount =
            // 2, twenty cards are needed; holding 15 opens a prompt to buy the card in the mall
            // through OnGotoMallCart.
            if (allItemNum >= LuckDrawData.m_CardCount * 10)
            {
                DoDraw(LuckDrawType.Tenth);
            }
            else
            {
                string tips = string.Empty;
                CItemInfo cardInfo = ItemDataMgr.GetByID(LuckDrawData.m_CardId);
                if (cardInfo != null)
                {
                    tips = cardInfo.m_strName;
                }
                // The key "LuckDraw_Error_1" is the same one the server failure handler builds for
                // error type 1, so this client-side shortfall shows the same text as that server
                // error.
                string warnTips = SystemTips.GetTipsContent("LuckDraw_Error_" + 1, string.Empty, tips);
                TipsBoxMgr.ShowYesNoTipsBox(warnTips, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, LuckDrawData.m_CardId, null);
            }
        }
        else
        {
            Debug.LogError("Unbelievable!  LuckDraw CartId Not Exist In ItemInfo");
        }
    }

    /// <summary>
    /// typeCount holds a boxed LuckDrawType. Its underlying integer is sent as m_LuckCounts,
    /// together with the client's current draw version.
    /// </summary>
    private void DoDraw(object typeCount)
    {
        LuckDrawType drawType = (LuckDrawType)typeCount;
        NetworkMgr.SendMsg(new GameMsg_C2S_DoLuckDraw { m_CurVersion = LuckDrawData.m_LuckDrawVersion, m_LuckCounts = (short)(int)typeCount });
        m_CurDrawType = drawType;
        // A sync reply also ends the wait. Its handler refreshes the panel through
        // SetLuckDrawInfo.
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_DoLuckDrawSuc, GameMsgType.MSG_S2C_DoLuckDrawFail, GameMsgType.MSG_S2C_SyncLuckDrawRes);
    }

    /// <summary>
    /// Runs when a draw succeeds. A single draw stops the spring at the first reward's index. A
    /// ten-draw passes the whole list, and the list comes back to OnFinishDraw when the animation
    /// ends.
    /// </summary>
    private void OnStartDraw(List<RewardItem> rewardList, LuckDrawType drawType)
    {
        m_StartBlocking.gameObject.SetActive(true);
        //抽卡的时候关闭可点击，避免由于未刷新状态而出现重复抽卡

        if (LuckDrawData.m_FreeChance <= 0)
        {
            Messenger<uint>.Broadcast("QuestFunction", (uint)LoveDance.Client.Data.Quest.CompleteUseFunction.UF_ChargeTurntable, MessengerMode.DONT_REQUIRE_LISTENER);
        }
        if (drawType == LuckDrawType.Once)
        {
            m_LuckDrawSpring.StartLuckDraw(rewardList[0].m_RewardIndex, OnFinishDraw, rewardList);
        }
        else if (drawType == LuckDrawType.Tenth)
        {
            m_LuckDrawSpring.StartLuckDraw(OnFinishDraw, rewardList, LuckDrawType.Tenth);
            Messenger<uint>.Broadcast("QuestFunction", (uint)LoveDance.Client.Data.Quest.CompleteUseFunction.UF_TenLucky, MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else
        {
            Debug.LogError("LuckDrawError.Unknown draw type="+drawType);
        }
        // Because the type is reset here, a second success reply with no new DoDraw falls into the
        // unknown-type branch.
        m_CurDrawType = LuckDrawType.None;
    }

    /// <summary>
    /// Callback from the spring animation, and paramData is the reward list given to StartLuckDraw.
    /// The blocker is cleared first, so input returns even when the list is null or empty.
    /// </summary>
    private void OnFinishDraw(object paramData)
    {
        m_StartBlocking.gameObject.SetActive(false);
        if (paramData != null)
        {
            List<RewardItem> drawRewardList = (List<RewardItem>)paramData;
            int rewardCount = drawRewardList.Count;
            if (rewardCount > 0)
            {
                // The labels refresh only here, after the animation, so the free label and coin
                // count change when the result is shown.
                SetLabelStatus();
                //展示抽卡获得道具
                RewardWndParam rewardParam = new RewardWndParam();
                rewardParam.m_type = RewardWndType.LuckDraw;
                List<RewardItemElem> elemList = new List<RewardItemElem>();
                for (int i = 0; i < rewardCount; i++)
                {
                    // Item prizes go into the element list and money prizes are added as currency
                    // amounts. Any other prize type adds nothing to the window.
                    if (drawRewardList[i].m_PrizeBase.m_nType == ELuckDrawPrizeType.Item)
                    {
                        LuckDrawItemPrize drawItem = (LuckDrawItemPrize)drawRewardList[i].m_PrizeBase;
                        elemList.Add(drawItem.m_ItemElem);
                    }
                    else if (drawRewardList[i].m_PrizeBase.m_nType == ELuckDrawPrizeType.Money)
                    {
                        LuckDrawMoneyPrize moneyItem = (LuckDrawMoneyPrize)drawRewardList[i].m_PrizeBase;
                        rewardParam.AddMoney(moneyItem.m_nCurrencyType, moneyItem.m_nAmount);
                    }
                }
                rewardParam.m_rewards = elemList;
                UIMgr.ShowUISync(UIFlag.UI_Reward, rewardParam);
            }
            else
            {
                Debug.LogError("LuckDraw error, reward list count can not be 0.");
            }
        }
        else
        {
            Debug.LogError("LuckDraw error, reward list can not be null.");
        }
    }

    /// <summary>
    /// Handles both the reply to an open request and a sync that ends a draw wait.
    /// </summary>
    private void OnShowLuckDrawInfo(GameMsgBase msg)
    {
        SetLuckDrawInfo(m_CurDrawType);
    }

    private void OnShowLuckExchangeInfo(GameMsgBase msg)
    {
        SetLuckExchangeInfo();
    }

    private void OnGetLuckDrawRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_DoLuckDrawSuc lottoMsg = (GameMsg_S2C_DoLuckDrawSuc)msg;
        OnStartDraw(lottoMsg.m_listRewardItems, m_CurDrawType);
    }

    /// <summary>
    /// Error type 1 repeats the ten-draw shortfall prompt with a buy button. Any other type looks
    /// up "LuckDraw_Error_" plus its number, for example 3 gives "LuckDraw_Error_3", and shows it
    /// with only an OK button.
    /// </summary>
    private void OnGetLuckDrawRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_DoLuckDrawFail lottoMsg = (GameMsg_S2C_DoLuckDrawFail)msg;
        string deError = string.Empty;
        if (lottoMsg.m_ErrorType == 1)
        {
            string tips = string.Empty;
            CItemInfo cartInfo = ItemDataMgr.GetByID(LuckDrawData.m_CardId);
            if (cartInfo != null)
            {
                tips = cartInfo.m_strName;
            }
            deError = SystemTips.GetTipsContent("LuckDraw_Error_" + lottoMsg.m_ErrorType, string.Empty, tips);
            TipsBoxMgr.ShowYesNoTipsBox(deError, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, LuckDrawData.m_CardId);
        }
        else
        {
            deError = SystemTips.GetTipsContent("LuckDraw_Error_" + lottoMsg.m_ErrorType);
            TipsBoxMgr.ShowOKTipsBox(deError);
        }
    }

    /// <summary>
    /// Refreshing the list re-runs each row's cost check against the new item count.
    /// </summary>
    private void OnGetExchangeRewardSuc(GameMsgBase msg)
    {
        SetLabelStatus();
        m_LuckDrawExchange.RefreshExchangeInfo();
        string errorString = SystemTips.GetTipsContent("LuckDraw_ExchangeSuc");
        TipsBoxMgr.ShowOKTipsBox(errorString);
    }

    private void OnGetExchangeRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_DoLuckExchangeFail exchangeMsg = (GameMsg_S2C_DoLuckExchangeFail)msg;
        // The server's error text is shown as it is, without a tip lookup.
        TipsBoxMgr.ShowOKTipsBox(exchangeMsg.m_strError);
    }

    /// <summary>
    /// idObj is the card id passed as the tip box argument, and it must unbox as uint. The mall
    /// cart opens on that single item as an item-type cart.
    /// </summary>
    private void OnGotoMallCart(object idObj)
    {
        uint itemId = (uint)idObj;
        int num = (int)CartControl.CartType.ITEM;
        List<uint> itemList = new List<uint>();
        itemList.Add(itemId);
        CartControl.CallMallCart((CartControl.CartType)num, itemList);
    }

    private void OnClickBtnPreview()
    {
        m_LuckDrawPreview.ShowPreview();
    }

    private void OnClickRecord()
    {
        m_LuckDrawRecord.OnClickRecord();
    }

	void Update()
	{
		// This code reads m_LuckDrawResetTime every frame but never counts it down.
		SetResetDownTime(LuckDrawData.m_LuckDrawResetTime);
	}

	/// <summary>
	/// A positive time shows the countdown; zero or below shows the reset text.
	/// </summary>
	void SetResetDownTime(float resetTime)
	{
		string cdTimeInfo = string.Empty;
		if (resetTime > 0)
		{
			string cdTime = GetCdTime(resetTime);
			cdTimeInfo = SystemTips.GetTipsContent("LuckDraw_ResetTime", string.Empty, cdTime);
		}
		else
		{
			cdTimeInfo = SystemTips.GetTipsContent("LuckDraw_HasResetTime");
		}
		m_LabelResetTime.text = cdTimeInfo;
	}

	/// <summary>
	/// For example, 3725.5 gives hour 1, minute 2 (from 125.5 / 60) and second 5, so "01:02:05".
	/// 125 gives "02:05" because the hour is dropped when it is 0. A non-positive time returns an
	/// empty string.
	/// </summary>
	string GetCdTime(float times)
	{
		string cdTime = string.Empty;
		if (times > 0)
		{
			//获取相差小时数，分钟数，秒数
			int hour = (int)times / 3600;
			int minute = (int)((times % 3600) / 60);
			int second = (int)times % 60;
			//展示时间格式 = 时 + ":" + 分 + ":" + 秒
			if (hour > 0)
			{
				cdTime = hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2");
			}
			else
			{
				cdTime = minute.ToString("D2") + ":" + second.ToString("D2");
			}
		}
		return cdTime;
	}

    /// <summary>
    /// Shows the held amount of the m_CoinId item. With no main player it logs an error and blanks
    /// the label.
    /// </summary>
    private void ShowMCoinInfo()
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            uint allCount = (uint)mainPlayer.RoleItem.GetAllItemTotalCount(LuckDrawData.m_CoinId);
            m_CoinCount.text = allCount.ToString();
        }
        else
        {
            Debug.LogError("LuckDrawUI_Control ShowMCoinInfo, NewPlayer can not be null.");
            m_CoinCount.text = string.Empty;
        }
    }
}
