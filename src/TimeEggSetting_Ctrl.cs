/*
 * Drives the time egg setup window, where a player may pick a mall gift, writes a message and
 * commits, while the window tracks whether the other player has committed. OnShowWnd takes the
 * EggParam from the window data, and _InitWnd resets the readiness flags, labels, input and cart.
 * Confirm runs OnClickConfirmBtn. It checks that the other player is ready and, for the inviter,
 * that the cost items are owned. PayOff then commits directly, asks the player to pay the gift
 * price, or offers a recharge. Server replies reach OnDoActionSuc, registered in Start, which
 * updates readiness, opens the gift list, closes the window, or makes the inviter send the create
 * request.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.TimeEgg;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network.SystemSetting;
using System.Collections.Generic;
using UnityEngine;

public class TimeEggSetting_Ctrl : UIWnd
{
    [SerializeField]
    private TimeEggSettingGift_Ctrl m_GiftCtrl;
    [SerializeField]
    private TimeEggSetting_CartUnit m_CartUnit;
    [SerializeField]
    private UIInput m_InputMsg;

    // Header
    [SerializeField]
    private UILabel m_LabelSure;
    [SerializeField]
    private UILabel m_LableOtherStatus;

    // Input
    [SerializeField]
    private UILabel m_LabelWordCount;

    // Confirm
    [SerializeField]
    private UIImageButton m_BtnSure;

    // Gift buttons
    [SerializeField]
    private BoxCollider[] m_GiftBtns;

    /// <summary>
    /// Replaced by the window's ExData in OnShowWnd. Its m_nRoleID is matched against role ids in
    /// commit and quit replies to recognise the other player, and a value of 0 hides the other
    /// player's status label.
    /// </summary>
    private EggParam m_EggParam = new EggParam();
    /// <summary>
    /// Goods id of the chosen gift, reset to 0 by _InitWnd.
    /// </summary>
    private uint m_CurGift = 0;
    /// <summary>
    /// Set through SetOtherPlayerStatus. OnClickConfirmBtn reads it to block the inviter until the
    /// other player has committed.
    /// </summary>
    private bool m_OtherReady = false;
    /// <summary>
    /// Set through SetOwnStatus, which also locks or unlocks the gift buttons.
    /// </summary>
    private bool m_OwnReady = false;
    /// <summary>
    /// Assigned only by Calculate. PayOff and EnoughPayGift read PriceM of the actual total as the
    /// gift cost.
    /// </summary>
    private CartUnit.GoodsPrice totalOriginPrice;
    private CartUnit.GoodsPrice totalActualPrice;

    private void Start()
    {
        // Routes amusement success replies and player quit notices into this window's handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoAmusementActionSuc, OnDoActionSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitAmusementPlayer, OnPlayerQuitAmusement);
    }


    public override void OnShowWnd(WndData wndData)
    {
        // The cast requires ExData to be an EggParam, otherwise it throws InvalidCastException.
        m_EggParam = (EggParam)wndData.ExData;
        _InitWnd();
        base.OnShowWnd(wndData);
    }

    private void Update()
    {
        // Recounts every frame while the input has focus, so the counter follows typing.
        if (m_InputMsg.selected && m_InputMsg.text != null)
        {
            CalculateInputCount();
        }
    }

    private void _InitWnd()
    {
        m_CurGift = 0;

        string sid = "TimeEgg_Sure";
        // The inviter's confirm label reads as creating the egg, while the invitee gets the plain
        // confirm text.
        if (m_EggParam.m_bIsInviter)
        {
            sid = "TimeEgg_CreateEgg";
        }

        m_LabelSure.text = SystemTips.GetTipsContent(sid);
        m_OtherReady = false;
        m_OwnReady = false;
        // SetOwnStatus(false) also re-enables every gift button locked by an earlier commit.
        SetOtherPlayerStatus(m_OtherReady);
        SetOwnStatus(m_OwnReady);
        m_GiftCtrl.gameObject.SetActive(false);
        m_InputMsg.text = string.Empty;
        CalculateInputCount();

        // Re-enabled because a commit acknowledged for the main player disables it.
        m_BtnSure.isEnabled = true;

        // Passes the reset id 0 through the same path a gift choice uses, so the cart unit is
        // re-initialised for it.
        OnChooseGiftEnd(m_CurGift);
    }

    private void CalculateInputCount()
    {
        // Halves curCharCount with integer division. For example, 9 gives "4/150". The 150 is only
        // label text and is not enforced here.
        m_LabelWordCount.text = (m_InputMsg.curCharCount / 2) + "/150";
    }

    private void OnClickChooseGift()
    {
        // The gift list request. Its success reply goes through OnDoActionSuc to InitGift.
        AmusementActionParam_GetTimeEggGiftList param = new AmusementActionParam_GetTimeEggGiftList();
        NetworkMgr.SendMsg(new GameMsg_C2S_DoAmusementAction
        {
            m_ActionType = param.ActionType,
            m_Param = param
        });
    }

    private void OnClickCloseBtn()
    {
        // The stop-use request is sent, and the window hides at once without waiting for the
        // reply.
        AmusementActionParam_StopUseItem param
            = new AmusementActionParam_StopUseItem();
        NetworkMgr.SendMsg(new GameMsg_C2S_DoAmusementAction
        {
            m_ActionType = param.ActionType,
            m_Param = param
        });

        UIMgr.HideUI(UIID);
    }

    /// <summary>
    /// Stores the chosen goods id and reloads the cart unit with the matching MallGood. _InitWnd
    /// also calls it with 0.
    /// </summary>
    public void OnChooseGiftEnd(uint goodsId)
    {
        m_CurGift = goodsId;
        MallGood goodData = MallGoodsData.GetMallGoods(m_CurGift);
        m_CartUnit.OnInit(goodData);
    }

    private void OnDoActionSuc(GameMsgBase msg)
    {
        GameMsg_S2C_DoAmusementActionSuc suc = (GameMsg_S2C_DoAmusementActionSuc)msg;
        // Action types are compared as literal numbers. Type 8 opens the gift list, 2 handles a
        // player leaving, 9 handles a commit, and 10 closes the window.
        if (suc.m_ActionType == 8)
        {
            InitGift();
        }
        else if (suc.m_ActionType == 2)
        {
            // For type 2 the reply carries a StopUseItem param whose m_RoleID says who left.
            // LeavePlayer acts on it only if that id is the other player's.
            AmusementActionParam_StopUseItem arg = (AmusementActionParam_StopUseItem)suc.m_Param;
            LeavePlayer(arg.m_RoleID);
        }
        else if (suc.m_ActionType == 9)
        {
            AmusementActionParam_CommitTimeEggInfo param = (AmusementActionParam_CommitTimeEggInfo)suc.m_Param;
            // A commit from the other player only marks them ready. A commit from the main player
            // locks the confirm and gift buttons, and only then does the inviter send CreateEgg,
            // so egg creation waits for the inviter's own acknowledged commit.
            if (param.m_nRoleID == m_EggParam.m_nRoleID)
            {
                SetOtherPlayerStatus(true);
            }
            else if (CommonLogicData.IsMainPlayer(param.m_nRoleID))
            {
                m_BtnSure.isEnabled = false;
                SetOwnStatus(true);
                if (m_EggParam.m_bIsInviter)
                {
                    AmusementActionParam_CreateEgg createEgg = new AmusementActionParam_CreateEgg();
                    NetworkMgr.SendMsg(new GameMsg_C2S_DoAmusementAction
                    {
                        m_Param = createEgg,
                        m_ActionType = createEgg.ActionType
                    });
                }
            }
        }
        else if (suc.m_ActionType == 10)
        {
            OnQuitBk();
        }
    }

    private void OnPlayerQuitAmusement(GameMsgBase msg)
    {
        GameMsg_S2C_QuitAmusementPlayer suc = (GameMsg_S2C_QuitAmusementPlayer)msg;
        LeavePlayer(suc.m_QuitPlayerId);
    }

    private void LeavePlayer(uint roleId)
    {
        // The player's own departure is ignored, as is any id other than the stored partner id.
        // For a match, an OK box appears whose button closes the window through OnQuitBk.
        if (roleId != AmusementData.m_MeInfo.m_RoleId)
        {
            if (m_EggParam.m_nRoleID == roleId)
            {
                // Change tips
                if (m_EggParam.m_bIsInviter)
                {
                    // The inviter and the invitee get different tip texts for the same event.
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_QuitEggDevice"), OnQuitBk);
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_HostHasQuitEggDevice"), OnQuitBk);
                }
            }
        }
    }

    private void OnQuitBk()
    {
        UIMgr.HideUI(UIID);
    }


    private void SetOtherPlayerStatus(bool isReady)
    {
        m_OtherReady = isReady;
        // Shows the committing text until isReady is true, then the commit-done text.
        string sid = "TimeEgg_CommitEgging";
        if (isReady)
        {
            sid = "TimeEgg_CommitEggOk";
        }

        m_LableOtherStatus.text = SystemTips.GetTipsContent(sid);

        m_LableOtherStatus.gameObject.SetActive(true);
        // With no other player (role id 0) the label is hidden, but m_OtherReady is still updated.
        if (m_EggParam.m_nRoleID == 0)
        {
            m_LableOtherStatus.gameObject.SetActive(false);
        }
    }


    private void InitGift()
    {
        if (m_GiftCtrl != null)
        {
            // Opens the gift chooser with the current choice and the couple's sex, skipped if no
            // controller is assigned.
            m_GiftCtrl.Show(m_CurGift, m_EggParam.m_CoupleSex);
        }
    }

    /// <summary>
    /// Rebuilds both totals from new GoodsPrice values on each call so they never accumulate. The
    /// origin total uses OriginGoodsPrice only when it is a rebate, otherwise the actual price, so
    /// without a rebate both totals equal the actual price.
    /// </summary>
    public void Calculate()
    {
        totalOriginPrice = new CartUnit.GoodsPrice();
        totalActualPrice = new CartUnit.GoodsPrice();

        if (m_CartUnit != null)
        {
            if (m_CartUnit.OriginGoodsPrice.IsRebate)
            {
                totalOriginPrice += m_CartUnit.OriginGoodsPrice;
            }
            else
            {
                totalOriginPrice += m_CartUnit.ActualGoodsPrice;
            }
            totalActualPrice += m_CartUnit.ActualGoodsPrice;
        }
    }

    private void OnClickConfirmBtn()
    {
        // Only the inviter has to wait for the other player. The invitee can commit at any time.
        if (m_EggParam.m_bIsInviter && !m_OtherReady)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_CoupleNoReady"));
        }
        else
        {
            bool enough = true;
            // Only the inviter has to own the egg cost items.
            if (m_EggParam.m_bIsInviter)
            {
                enough = EnoughEgg();
            }

            if (enough)
            {
                // An empty message is refused with a tip and nothing is sent.
                if (m_InputMsg.text.Length <= 0)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_NoInputMsg"));
                }
                else
                {
                    PayOff();
                }
            }
        }
    }

    // 物品購買流程
    private void PayOff()
    {
        // With no gift in the cart the message is committed without any payment prompt.
        if (m_CartUnit.MallGoods == null)
        {
            CommitMsg();
        }
        else if (EnoughPayGift())
        {
            // 顯示需消耗多的東西
            string[] args = new string[3];
            // Fills placeholders 1 and 2 of the tip with the actual total's PriceM and the
            // couple's name.
            args[1] = totalActualPrice.PriceM.ToString();
            args[2] = m_EggParam.m_CoupleName;
            // CommitMsg runs only if the player answers yes.
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("TimeEgg_PayGift", args), CommitMsg);
        }
        else
        {
            QueryWhetherNeedCharge();
        }
    }

    // 判斷是否足夠開啟時間蛋
    private bool EnoughEgg()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player == null)
        {
            Debug.LogError("TimeEggSetting_Ctrl EnoughEgg, NewPlayer can not be null.");
            return false;
        }

        // Checks the cost items in list order. The first short item stops the loop with a buy
        // prompt for it and returns false, so the confirm flow ends there. For example, needing 2
        // while holding 1 triggers the prompt.
        List<RewardItemElem> needItemList = TimeEggData.GetCostList();
        for (int i = 0; i < needItemList.Count; i++)
        {
            RewardItemElem reward = needItemList[i];
            uint nItemCount = (uint)player.RoleItem.GetAllItemTotalCount(reward.m_nItemID);
            if (nItemCount < reward.m_nCount)
            {
                string itemName = string.Empty;
                CItemInfo itemData = ItemDataMgr.GetByID(reward.m_nItemID);
                if (itemData != null)
                {
                    itemName = itemData.m_strName;
                }
                // If not enough, then go to buy it.  Jump to MallCart.
                string content = SystemTips.GetTipsContent("TimeEgg_NoEnoughEgg", new string[] { string.Empty, itemName });
                // The missing item's id travels as callback data to OnGotoMallCart.
                TipsBoxMgr.ShowYesNoTipsBox(content, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, reward.m_nItemID);
                return false;
            }
        }

        return true;
    }

    private void OnGotoMallCart(object idObj)
    {
        // The unboxing cast requires the boxed value to be a uint, as reward.m_nItemID was passed.
        uint itemID = (uint)idObj;
        List<uint> itemList = new List<uint>();
        itemList.Add(itemID);
        CartControl.CallMallCart(CartControl.CartType.TimeEgg, itemList);
    }

    private bool EnoughPayGift()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player == null)
        {
            return false;
        }
        // Compares the player's Pt with the gift's PriceM. An equal amount counts as enough, so Pt
        // 100 against a price of 100 returns true.
        uint myM = player.RoleAttr.Pt;
        uint needM = totalActualPrice.PriceM;

        bool isEnough = false;
        if (myM >= needM)
            isEnough = true;

        return isEnough;
    }

    // 判断是否需要充值
    private void QueryWhetherNeedCharge()
    {
        string tips = SystemTips.GetTipsContent("Goods_AskForCharge");
        string yesLabel = SystemTips.GetTipsContent("All_Recharge");
        TipsBoxMgr.ShowYesNoTipsBox(tips, yesLabel, AskForCharge);
    }

    // 请求充值
    private void AskForCharge()
    {
        // A recharge is requested only when both the function switch and the charge setting are
        // on. Otherwise the player gets a tip saying recharge is not open.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge)
            && LoveDance.Client.Data.Setting.SystemSetting.IsOpenCharge())
        {
            MainLogic.RequestRecharge();
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
        }
    }

    private void CommitMsg()
    {
        PeddleGood good = null;
        if (m_CartUnit.MallGoods != null)
        {
            // The chosen gift is converted to a peddle good. With no gift the list in the commit
            // stays empty.
            good = MallUtil.TransGoodToPeddle(m_CartUnit.MallGoods);
        }

        AmusementActionParam_CommitTimeEggInfo eggInfo = new AmusementActionParam_CommitTimeEggInfo();
        // The input text is sent as typed.
        eggInfo.m_strWords = m_InputMsg.text;
        if (good != null)
        {
            eggInfo.m_PeddleGoodList.Add(good);
        }

        NetworkMgr.SendMsg(new GameMsg_C2S_DoAmusementAction
        {
            m_Param = eggInfo,
            m_ActionType = eggInfo.ActionType
        });
    }



    private void SetOwnStatus(bool ready)
    {
        // Disables each gift button's collider once committed so the gift can no longer be
        // changed. Passing false re-enables them.
        m_OwnReady = ready;

        for (int i = 0; i < m_GiftBtns.Length; i++)
        {
            m_GiftBtns[i].enabled = !ready;
        }
    }
}
