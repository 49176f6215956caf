/*
 * Shows another player's request to have a set of mall goods bought for them. OnShowWnd takes the
 * received ask-for message from the window data. InitWnd stores each good in goodsDic with its
 * item info and the price tier the asker selected, sums that tier's price into one total, and
 * hands the goods and the message to the GoodsPresent view. OnClickSend returns every good to the
 * asker in one send message and waits for the result. The result handler shows the tip and closes
 * the window only when nResult is 0.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Network;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.StaticData;

public class GoodsAskForBy : UIWnd
{
    #region 成员
    #region Inspector配置成员
    [SerializeField]
    private UILabel friendName;
    [SerializeField]
    private GoodsPresent present;

    #endregion

    #region 数据成员
    private string askForMessage;
    private uint askForById;
    /// <summary>
    /// Goods of the current request, keyed by the message's map keys; rebuilt on each showing and
    /// sent back whole by OnClickSend.
    /// </summary>
    private Dictionary<uint, MallGood> goodsDic = new Dictionary<uint, MallGood>();
    #endregion
    #endregion

    #region 成员方法

    #region MonoBehavior

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            // Cleared before InitWnd because Dictionary.Add throws on a key still present from an
            // earlier request.
            goodsDic.Clear();
            InitWnd((GameMsg_S2C_MallMallBeAskedFor)wndData.ExData);
        }

        base.OnShowWnd(wndData);
    }
    #endregion 
    public string AskForMessage
    {
        get { return askForMessage; }
    }
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_BEASKED_SENDRESULT, OnBeAskedSendResult);
        // 观察其他玩家信息
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OtherPlayerInfo, OnGetOtherPlayerInfo);
    }

    #region private

    void InitWnd(GameMsg_S2C_MallMallBeAskedFor msg)
    {
        askForById = msg.nAskForRoleID;
        friendName.text = msg.strAskForRoleName;
        askForMessage = msg.strInfo;
        UInt32 priceCoin = 0;
        foreach (uint key in msg.aGoodMap.Keys)
        {
            MallGood good = (MallGood)msg.aGoodMap[key];
            // Item info is filled from ItemDataMgr by the good's type id.
            good.m_ItemInfo = ItemDataMgr.GetByID(good.m_nType);
            // 这个选择直接出现
            byte buyIndex = byte.MaxValue;
            msg.dSelIndices.TryGetValue(key, out buyIndex);
            good.m_nIndexInMap = buyIndex;
            goodsDic.Add(key, good);
			// Adds the price of the tier the asker chose; e.g. a selection of 2 adds m_nPrice2,
			// while any value outside 0 to 3 adds nothing and is logged.
			switch (buyIndex)
			{
			case 0:
				priceCoin += good.m_nPrice;
				break;
			case 1:
				priceCoin += good.m_nPrice1;
				break;
			case 2:
				priceCoin += good.m_nPrice2;
				break;
			case 3:
				priceCoin += good.m_nPrice3;
				break;
			default:
				UnityEngine.Debug.LogError("The selIndex of Goods is " + buyIndex + ". It is a bug.");
				break;
			}
        }

        // The total goes into the first (M) slot of GoodsPrice, so it is shown as a single M
        // amount.
        StartCoroutine(present.InitGoods(goodsDic, new CartUnit.GoodsPrice(priceCoin, 0, 0)));
        present.InitLeaveMessage(askForMessage);
    }

    void OnClickClose()
    {
        UIMgr.HideUI(UIID);
    }

    void OnClickSend()
    {
        GameMSG_C2S_MALL_BEASKED_SEND send = new GameMSG_C2S_MALL_BEASKED_SEND();
        send.nDestRoleID = askForById;
        // The asker's own message is sent back along with the goods.
        send.strInfo = AskForMessage;

        foreach (var good in goodsDic.Values)
        {
            send.AddGood(MallUtil.TransGoodToPeddle(good));
        }

        NetworkMgr.SendMsg(send);
        MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_MALL_BEASKED_SENDRESULT });
    }

    void OnBeAskedSendResult(GameMsgBase msg)
    {
        var getmsg = (GameMSG_S2C_MALL_BEASKED_SENDRESULT)msg;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(getmsg.strReturn), null);

        // Only a zero nResult closes the window; otherwise it stays open after the tip.
        if (getmsg.nResult == 0)
        {
            OnClickClose();
        }
    }

    // 点击查看索要者的个人信息
    void OnClickViewPlayer()
    {
        MainLogic.RequestViewInfocard(askForById);
    }

    // 收到消息，显示索要者数据
    void OnGetOtherPlayerInfo(GameMsgBase msg)
    {
        GlobalFunc.GetOtherPlayerInfo(msg);
    }
    #endregion
    #endregion
}
