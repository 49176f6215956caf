/*
 * Runs the VIP card purchase panel. ShowUI opens it, fills a fixed list of card item IDs once,
 * shows the selected card's name and owned count, and fills a dropdown grid with the other cards,
 * whose entries call OnChangeItem to switch the selection. Confirming uses an owned card through a
 * use-item message. With no card owned, the price comes from loaded mall data or a server request,
 * is confirmed in a tips box, checked against the player's three balances in PayOff, and a buy
 * request is sent. Server replies arrive through the processors registered in Start, and
 * m_bIsBuyVip decides whether a VIP info update shows its own success box.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.VIP;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Common;

public class VIPUI_BuyCard : NetMonoBehaviour
{
    [SerializeField]
    private VIPUI_Control            m_UIVIPCtrl;
    [SerializeField]
    private UIDraggablePanel         m_DropdownPanel;
    [SerializeField]
    private UISimpleGrid             m_DropdownGrid;
    [SerializeField]
    private GameObject               m_VIPCardItemPrefab;
    [SerializeField]
    private UILabel                  m_lblShowText;
    [SerializeField]
    private UILabel                  m_lblTitleText;
    [SerializeField]
    private PlayMakerFSM             m_FSMCard;
    /// <summary>
    /// Card item IDs in dropdown order; m_nSelectIndex indexes this list and starts at 0, so the
    /// first entry is selected until the player picks another.
    /// </summary>
    private List<uint>               m_listCardID   = new List<uint>();
    /// <summary>
    /// Pool of dropdown entries reused by grid position; entries are added but never removed, so
    /// reopening the panel reuses them instead of instantiating again.
    /// </summary>
    private List<VIPUI_CardItem>     m_listCardItem = new List<VIPUI_CardItem>();
    private int                      m_nSelectIndex;
    /// <summary>
    /// Guards the one-time fill of m_listCardID so that reopening the panel does not append the
    /// same IDs again.
    /// </summary>
    private bool                     m_bInited;
    /// <summary>
    /// Set after a buy request or after a success box; while set, OnUpdateVIPInfo shows nothing, so
    /// a purchase produces one success box, from OnGetBuyVipResult.
    /// </summary>
    private bool                     m_bIsBuyVip;

    void Start()
    {
        // The three handlers answer requests made further down: the use-item path leads to the VIP
        // info update, OnBuyGoods to the buy result, and RequestVipItemMallData to the goods
        // result.
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_UpdateVIPInfo, OnUpdateVIPInfo);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RequestBuyVipRes, OnGetBuyVipResult);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_MallSomeGoodsResult, OnGetVipGoodsResult);

        GlobalFunc.SetFont(this.gameObject);
    }

    public void ShowUI(bool bShow)
    {
        this.gameObject.SetActive(bShow);

        if(bShow)
        {
            InitWnd();
        }
        else
        {
            OnHideUI();
        }

        // Cleared on both open and close, so that in the next session using a card makes the VIP
        // info update show its success box.
        m_bIsBuyVip = false;
    }

    void InitWnd()
    {
        if(!m_bInited)
        {
            //初始化VIP卡列表
            m_listCardID.Add(31005u);
            m_listCardID.Add(31006u);
            m_listCardID.Add(31007u);
            m_listCardID.Add(31008u);

            m_bInited = true;
        }

        // The title text is reused as a parameter in the later success, error and price boxes, so
        // it must be set before any purchase step runs.
        RefreshTitleLabel();

        RefreshCardItem();
    }

    void RefreshTitleLabel()
    {
        CVIPInfo vipInfo = VIPData.Instance.VIPInfo;

        if(null != vipInfo)
        {
            // A level above 0 picks the renewal wording; level 0 picks the new-purchase wording.
            if(vipInfo.m_nLevel > 0)
            {
                m_lblTitleText.text = SystemTips.GetTipsContent("VIP_BuyVIP_Renewal");
            }
            else
            {
                m_lblTitleText.text = SystemTips.GetTipsContent("VIP_BuyVIP_New");
            }
        }
        else
        {
            Debug.LogError("VIPInfo can not be null,please check it.");
        }
    }

    void RefreshCardItem()
    {
        // The selected card is described in the header label and left out of the dropdown below.
        CItemInfo itemInfo =  ItemDataMgr.GetByID(m_listCardID[m_nSelectIndex]);

        if(null != itemInfo)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if(null != player && null != player.RoleItem)
            {
                CItemBase itemBase = player.RoleItem.GetItemByType(m_listCardID[m_nSelectIndex]);
                // A card the player does not hold is shown with a count of 0.
                int nCount = (null == itemBase) ? 0 : itemBase.m_nCount;
                m_lblShowText.text =  SystemTips.GetTipsContent("VIP_CardItemInfo", new string[]{string.Empty, itemInfo.m_strName, nCount.ToString()});
            }
            else
            {
                Debug.LogError("MainPlayer or RoleItem can not be null, please check it.");
            }
        }
        else
        {
            Debug.LogError("Can not find item, itemId: " + m_listCardID[m_nSelectIndex].ToString());
        }
        // nItemIndex counts filled grid slots apart from i, so the dropdown has no gap: with four
        // IDs and selection 1, IDs at 0, 2 and 3 go to slots 0, 1 and 2. Each entry keeps its list
        // index i, so a click reports that index back.
        int nItemIndex = 0;
        for(int i = 0; i < m_listCardID.Count; i++)
        {
            if(i == m_nSelectIndex)
                continue;

            VIPUI_CardItem uiVIPCardItem = CreateVIPCardItem(nItemIndex);
            if(null != uiVIPCardItem)
            {
                uiVIPCardItem.SetItemInfo(i, m_listCardID[i], this);
            }
            else
            {
                Debug.LogError("Can not create a vip card item.");
            }

            nItemIndex ++;
        }

        m_DropdownPanel.ResetPosition();
    }

    /// <summary>
    /// Returns the pooled entry at nIndex if there is one; otherwise it instantiates the prefab and
    /// adds it to the grid and the pool only when it has a VIPUI_CardItem, destroying it otherwise.
    /// Slots are asked for in order 0, 1, 2, so the pool grows by one and its indexes match grid
    /// slots.
    /// </summary>
    VIPUI_CardItem CreateVIPCardItem(int nIndex)
    {
        if(nIndex < 0)
            return null;

        if(nIndex < m_listCardItem.Count)
            return m_listCardItem[nIndex];

        VIPUI_CardItem      retItem = null;
        GameObject          cardItem  = (GameObject)Instantiate(m_VIPCardItemPrefab, m_VIPCardItemPrefab.transform.position, m_VIPCardItemPrefab.transform.rotation);
        if(null != cardItem)
        {
            retItem = cardItem.GetComponent<VIPUI_CardItem>();

            if(null != retItem)
            {
                m_DropdownGrid.AddItemToGrid(cardItem);
                m_listCardItem.Add(retItem);
                GlobalFunc.SetFont(cardItem);
            }
            else
            {
                Destroy(cardItem);
            }
        }

        return retItem;
    }

    /// <summary>
    /// If the player holds the selected card, one unit is used from its column and slot, and input
    /// waits for either the failure or the success reply; otherwise the purchase flow starts.
    /// </summary>
    void OnConfirmClick(GameObject obj)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if(null == player)
        {
            Debug.LogError("VIPUI_BuyCard OnConfirmClick, PlayerBase can ont be null.");
            return;
        }

        CItemBase itemBase = player.RoleItem.GetItemByType(m_listCardID[m_nSelectIndex]);
        if(null != itemBase)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_UseMutipleItem{
                                                              nColumn = itemBase.m_nColumn,
                                                              nIndex = itemBase.m_nIndex,
                                                              nItemId = itemBase.m_ItemInfo.m_nType,
                                                              nCount = 1
                                                              });
            MsgWaitControl.StartWaiting(new GameMsgType[]{GameMsgType.MSG_S2C_UseItemFailed, GameMsgType.MSG_S2C_UseMutipleItemSuc});
        }
        else
        {
            NeedBuyVip();
        }
    }

    /// <summary>
    /// The success text uses the new level and the expiry time converted by
    /// CommonFunc.GetDateTimeByInt64From1970 and formatted as year-month-day hour:minute; closing
    /// the box hides the panel.
    /// </summary>
    void OnUpdateVIPInfo( GameMsgBase msg )
    {
        m_UIVIPCtrl.DoNotReturnLastUI();

        if(!m_bIsBuyVip)
        {
            CVIPInfo vipInfo = VIPData.Instance.VIPInfo;
            System.DateTime dt = CommonFunc.GetDateTimeByInt64From1970(vipInfo.m_nExpiredTime);
            string strContent = SystemTips.GetTipsContent("VIP_BuyVIP_Success",new string[]{string.Empty, m_lblTitleText.text, vipInfo.m_nLevel.ToString(), dt.ToString("yyyy-MM-dd HH:mm")});
            TipsBoxMgr.ShowOKTipsBox(strContent, HideUIOnly);

            m_bIsBuyVip = true;
        }
    }

    void OnGetBuyVipResult( GameMsgBase msg )
    {
        GameMsg_S2C_RequestBuyVipRes tempMsg = (GameMsg_S2C_RequestBuyVipRes)msg;
        // An error type of 0 means the purchase succeeded.
        if(0 == tempMsg.m_nErrorType)
        {
            m_UIVIPCtrl.DoNotReturnLastUI();

            CVIPInfo vipInfo = VIPData.Instance.VIPInfo;
            System.DateTime dt = CommonFunc.GetDateTimeByInt64From1970(vipInfo.m_nExpiredTime);
            string strContent = SystemTips.GetTipsContent("VIP_BuyVIP_Success",new string[]{string.Empty, m_lblTitleText.text, vipInfo.m_nLevel.ToString(), dt.ToString("yyyy-MM-dd HH:mm")});
            TipsBoxMgr.ShowOKTipsBox(strContent, HideUIOnly);
        }
        else
        {
            // On failure the reply carries its own tip key, which is looked up with the title text
            // as its parameter.
            string strContent = SystemTips.GetTipsContent(tempMsg.m_strErrorTips,new string[]{string.Empty, m_lblTitleText.text});
            TipsBoxMgr.ShowOKTipsBox(strContent, (CallBKNoData)null);
        }
    }

    /// <summary>
    /// Only the first entry of aGoodMap is read, since RequestVipItemMallData asks for just the
    /// selected card. ShowPrice is passed as the Yes callback's data, and RequestBuyVip goes on
    /// only when that data is a CartUnit.GoodsPrice.
    /// </summary>
    void OnGetVipGoodsResult( GameMsgBase msg )
    {
        MallGood mgood = null;
        GameMsg_S2C_MallSomeGoodsResult tempMsg = (GameMsg_S2C_MallSomeGoodsResult)msg;
        foreach(uint id in tempMsg.aGoodMap.Keys)
        {
            mgood = (MallGood)tempMsg.aGoodMap[id];
            break;
        }
        if(null != mgood)
        {
            string strContent = SystemTips.GetTipsContent("VIP_BuyVIP_Tips", new string[]{string.Empty, mgood.m_ItemInfo.m_strName, mgood.ShowPrice.ToString(), m_lblTitleText.text});
            TipsBoxMgr.ShowYesNoTipsBox(strContent, RequestBuyVip, mgood.ShowPrice, null, null);
        }
        else
        {
            Debug.LogError("No VIP Card In Mall Data !");
        }
    }

    /// <summary>
    /// Uses the cached mall entry when goods are loaded and the card is among them; otherwise it
    /// asks the server, and the flow resumes in OnGetVipGoodsResult.
    /// </summary>
    void NeedBuyVip()
    {
        bool bIsNeedRequestMall = false;
        if(MallGoodsData.IsGoodsLoaded)
        {
            MallGood mgood = MallGoodsData.GetMallGoods(m_listCardID[m_nSelectIndex]);
            if(null != mgood)
            {
                CartUnit.GoodsPrice actualGP = GetActualGP(mgood);

                string strContent = SystemTips.GetTipsContent("VIP_BuyVIP_Tips", new string[]{string.Empty, mgood.m_ItemInfo.m_strName, GetMallPriceTxt(actualGP), m_lblTitleText.text});
                TipsBoxMgr.ShowYesNoTipsBox(strContent, RequestBuyVip, actualGP, null, null);
            }
            else
            {
                bIsNeedRequestMall = true;
            }
        }
        else
        {
            bIsNeedRequestMall = true;
        }

        if(bIsNeedRequestMall)
        {
            RequestVipItemMallData();
        }
    }

    /// <summary>
    /// Picks one payment way, checking in order: coupon, M only, all gold coin, all Mbind. It
    /// returns null when none matches, after logging the goods type.
    /// </summary>
    CartUnit.GoodsPrice GetActualGP(MallGood mallGoods)
    {
        CartUnit.GoodsPrice retGP = null;

        System.UInt32 origPrice = mallGoods.m_nPrice;
        System.UInt32 price = origPrice;
        System.UInt32 discount = origPrice;
        System.UInt32 percent = mallGoods.m_nUseChangePercent;
        System.UInt32 priceRebate = mallGoods.m_nDiscount;
        //to confirm there is only one payway at some time
        if(MallUtil.IsCoupon(mallGoods))
        {
            //convert to amoCoupon number
            discount = (System.UInt32)((float)(price*percent)/100);
            //cost money number
            price = price - discount;
            //check if there is sale
            if(discount == 0)
            {
                discount = 0xffffffff;   //represent no sale
            }
            // Example: m_nPrice 200 and m_nUseChangePercent 25 give discount 50 and price 150; a
            // percent of 0 gives discount 0, which becomes the marker above.
            retGP = new CartUnit.GoodsPrice(0,discount,price); 
        }
        else if(MallUtil.IsOnlyM(mallGoods))
        {
            if (MallUtil.IsRebate(mallGoods))
            {
                // m_nDiscount is the percent of the price that is paid: price 200 with 80 gives
                // 160. The product is taken in uint, then divided as float, and truncated when
                // cast back. The extra true argument is passed only on these rebate branches.
                price = (uint)((float)(price * priceRebate) / 100);
                retGP = new CartUnit.GoodsPrice(price,0,0,true);
            }
            else
            {
                retGP = new CartUnit.GoodsPrice(price,0,0);
            }
        }
        else if(MallUtil.CanUseAllGoldCoin(mallGoods))
        {
            if (MallUtil.IsRebate(mallGoods))
            {
                price = (uint)((float)(price * priceRebate) / 100);
                retGP = new CartUnit.GoodsPrice(0,price,0,true);
            }
            else
            {
                retGP = new CartUnit.GoodsPrice(0,price,0);
            }
        }
        else if(MallUtil.CanUseAllMBbind(mallGoods))
        {
            if (MallUtil.IsRebate(mallGoods))
            {
                price = (uint)((float)(price * priceRebate) / 100);
                retGP = new CartUnit.GoodsPrice(0,0,price,true);
            }
            else
            {
                retGP = new CartUnit.GoodsPrice(0,0,price);
            }
        }
        else
        {
            Debug.LogError("UnKnown pay type in cartUnit,MallGood id=" + mallGoods.m_nType);
        }
        return retGP;
    }

    /// <summary>
    /// Joins only the non-zero amounts, each followed by its currency label, in the order M, Mbind,
    /// gold; an all-zero price gives an empty string.
    /// </summary>
    string GetMallPriceTxt(CartUnit.GoodsPrice actualGP)
    {
        string priceInfo = string.Empty;
        if (actualGP.PriceM > 0)
        {
            priceInfo += actualGP.PriceM.ToString() + SystemTips.GetTipsContent("Goods_Mcoin");
        }
        if (actualGP.PriceMbind > 0)
        {
            priceInfo += actualGP.PriceMbind.ToString() + SystemTips.GetTipsContent("Goods_MbindCoin");
        }
        if (actualGP.PriceG > 0)
        {
            priceInfo += actualGP.PriceG.ToString() + SystemTips.GetTipsContent("Goods_Gold");
        }
        return priceInfo;
    }

    /// <summary>
    /// Yes-button callback of the price box; ob is the data that was handed to ShowYesNoTipsBox
    /// with it.
    /// </summary>
    void RequestBuyVip(object ob)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if(null == player)
        {
            Debug.LogError("VIPUI_BuyCard RequestBuyVip, PlayerBase can ont be null.");
            return;
        }

        CartUnit.GoodsPrice goodsPrice = ob as CartUnit.GoodsPrice;

        if(null != goodsPrice && null != player && null != player.RoleAttr)
        {
            PayOff(goodsPrice);
        }
    }

    /// <summary>
    /// Checks each price part against the matching balance. A gold shortfall is covered first by
    /// spare Mbind, then by M; an Mbind shortfall is covered by M. M itself is never covered, so a
    /// negative M balance always means not enough money.
    /// </summary>
    void PayOff(CartUnit.GoodsPrice goodsPrice)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if(null == player)
        {
            Debug.LogError("VIPUI_BuyCard PayOff, PlayerBase can ont be null.");
            return;
        }

        System.UInt32 userMoneyM     = player.RoleAttr.Pt;
        System.UInt32 userMoneyMbind = player.RoleAttr.PtBind;
        System.UInt32 userMoneyG     = player.RoleAttr.Money;

        System.UInt32 payM     = goodsPrice.PriceM;
        System.UInt32 payMbind = goodsPrice.PriceMbind;
        System.UInt32 payG     = goodsPrice.PriceG;

        System.UInt32 retPayM     = payM;
        System.UInt32 retPayMbind = payMbind;
        System.UInt32 retPayG     = payG;

        bool bEnoughMoney = false;

        // Balances are differences taken as int, so a negative value is the shortfall in that
        // currency.
        int balanceM = (int)userMoneyM - (int)payM;
        int balanceMbind = (int)userMoneyMbind - (int)payMbind;
        int balanceG = (int)userMoneyG - (int)payG;

        if (balanceM >= 0)
        {
            if (balanceMbind >= 0)
            {
                if (balanceG >= 0)
                {
                    //正常
                    bEnoughMoney = true;
                }
                else if (balanceM + balanceMbind + balanceG >=0 )
                {
                    //没有金币，充值
                    bEnoughMoney =true;
                    retPayG = userMoneyG;
                    if (balanceMbind + balanceG >= 0)
                    {
                        //充M
                        retPayMbind = payMbind + payG - userMoneyG;
                    }
                    else
                    {
                        //充M
                        retPayMbind = userMoneyMbind;
                        // Example: balances M 100, Mbind 20, gold 0, and a price of 50 gold.
                        // balanceG is -50 and the total is 70, but balanceMbind + balanceG is -30,
                        // so all 20 Mbind are used and M pays 0 + 50 - 20 = 30.
                        retPayM = payM + (payG - userMoneyG) - (userMoneyMbind - payMbind);
                    }
                }
            }
            else if (balanceM + balanceMbind >= 0)
            {                
                if (balanceG >= 0)
                {
                    bEnoughMoney =true;
                    //正常
                    retPayMbind = userMoneyMbind;
                    // M is enough and Mbind short: all Mbind is spent and M pays its own price
                    // plus the Mbind shortfall.
                    retPayM = payM + payMbind - userMoneyMbind  ;

                }
                else if (balanceM + balanceMbind + balanceG >=0 )
                {

                    bEnoughMoney = true;
                    //没有金币，混买
                    retPayG = userMoneyG;
                    retPayMbind = userMoneyMbind;
                    // Both gold and Mbind are short: all of each is spent, and M covers both
                    // shortfalls on top of its own price.
                    retPayM = payM + (payMbind - userMoneyMbind) + (payG - userMoneyG);
                }
            }
        }
        if (!bEnoughMoney)
        {
            QueryWhetherNeedCharge();
            return;
        }
        else if(balanceG >=0 && balanceMbind >=0 && balanceM >=0)
        {
            OnBuyGoods();
        }
        else
        {
            // The box lists only the non-zero amounts after reallocation; the tip key below is
            // picked by which currencies fell short.
            string strContent = retPayM>0 ? SystemTips.GetTipsContent("Goods_Pay_Show_MB", new string[]{string.Empty, retPayM.ToString()}) : string.Empty;
            strContent += retPayMbind>0 ? SystemTips.GetTipsContent("Goods_Pay_Show_MBbind", new string[]{string.Empty, retPayMbind.ToString()}) : string.Empty;
            strContent += retPayG>0 ? SystemTips.GetTipsContent("Goods_Pay_Show_Glod", new string[]{string.Empty, retPayG.ToString()}) : string.Empty;

            if(balanceG< 0 && balanceMbind < 0)
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_Pay_Extra_GlodMbind",new string[]{string.Empty, strContent}), OnBuyGoods, (CallBKNoData)null);
            }
            else if(balanceG< 0 && balanceMbind >= 0)
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_Pay_Extra_Glod",new string[]{string.Empty,strContent}), OnBuyGoods, (CallBKNoData)null);
            }
            else if (balanceG >= 0 && balanceMbind < 0)
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_Pay_Extra_Mbind",new string[]{string.Empty,strContent}), OnBuyGoods, (CallBKNoData)null);
            }
            else
            {
                Debug.LogError("invalidate cart pay type." + balanceM + "," + balanceMbind + "," + balanceG );
            }
        }
    }

    /// <summary>
    /// The Yes button is labelled with the recharge text and calls RequestRecharge; No does
    /// nothing.
    /// </summary>
    void QueryWhetherNeedCharge()
    {
        string strContent = string.Empty;

        strContent = SystemTips.GetTipsContent("VIP_BuyVIP_NotEnoughMoney");
  
        string strLeft = SystemTips.GetTipsContent("Goods_Recharge");

        TipsBoxMgr.ShowYesNoTipsBox(strContent, strLeft, RequestRecharge, (CallBKNoData)null);
    }

    /// <summary>
    /// Sends the buy request for the selected card. Setting m_bIsBuyVip keeps the following VIP
    /// info update silent, leaving the success box to OnGetBuyVipResult.
    /// </summary>
    void OnBuyGoods()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestBuyVip{m_nVipCardID = m_listCardID[m_nSelectIndex] });
        m_bIsBuyVip = true;
    }

    void RequestRecharge()
    {
        MainLogic.RequestRecharge();
    }

    /// <summary>
    /// Asks the server for mall data on the selected card only and waits for the goods reply
    /// handled in OnGetVipGoodsResult.
    /// </summary>
    void RequestVipItemMallData()
    {
        List<uint> tempGoodIDList = new List<uint>();
        tempGoodIDList.Add(m_listCardID[m_nSelectIndex]);
        MallUtil.RequestSomeGoods(tempGoodIDList);

        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_MallSomeGoodsResult);
    }

    /// <summary>
    /// Opens the cart with the selected card as its only good, then closes this panel.
    /// </summary>
    void OpenMallCart()
    {
        CartControl.CartType type = CartControl.CartType.VIP;
        List<uint> goodIDList = new List<uint>();
        goodIDList.Add(m_listCardID[m_nSelectIndex]);
        CartControl.CallMallCart(type,goodIDList);
        
        ShowUI(false);
    }

    void HideUIOnly()
    {
        ShowUI(false);
    }
    void OnCancelClick(GameObject obj)
    {
        ShowUI(false);
    }

    /// <summary>
    /// Closing the panel and changing the selection both go through HideCardList, so the card state
    /// machine gets the same event either way.
    /// </summary>
    void OnHideUI()
    {
        HideCardList();
    }

    //选中了哪张VIP卡
    public void OnChangeItem(int nIndex)
    {
        HideCardList();

        m_nSelectIndex = nIndex;

        RefreshCardItem();
    }

    void HideCardList()
    {
        m_FSMCard.SendEvent("OnClick");
    }

    void OnFinishPopUpEvent()
    {

    }

    void OnFinishWithdrewEvent()
    {

    }
}

/// <summary>
/// One dropdown entry: it shows a card's name and owned count and reports its list index back to
/// the owning panel when clicked.
/// </summary>
public class VIPUI_CardItem : MonoBehaviour
{
    [SerializeField]
    UILabel m_lblItemText;

    int m_nIndex;
    VIPUI_BuyCard m_UIVIPBuyCard;

    public void SetItemInfo(int nIndex, uint nItemID, VIPUI_BuyCard uiVIPBuyCard)
    {
        m_nIndex = nIndex;
        // The label is cleared first, so a failed lookup leaves it blank instead of showing a
        // reused entry's previous card.
        m_lblItemText.text = string.Empty;


        CItemInfo itemInfo =  ItemDataMgr.GetByID(nItemID);
        if(null != itemInfo)
        {
            PlayerBase player = CommonLogicData.MainPlayer;

            if(null != player && null != player.RoleItem)
            {
                CItemBase itemBase = player.RoleItem.GetItemByType(nItemID);
                int nCount = (null == itemBase) ? 0 : itemBase.m_nCount;
                m_lblItemText.text =  SystemTips.GetTipsContent("VIP_CardItemInfo", new string[]{string.Empty, itemInfo.m_strName, nCount.ToString()});
            }
            else
            {
                Debug.LogError("MainPlayer or RoleItem can not be null, please check it.");
            }
        }
        else
        {
            Debug.LogError("Can not find item, itemId: " + nItemID.ToString());
        }

        // OnClickSelf uses this reference, so SetItemInfo must run before the entry can be
        // clicked.
        m_UIVIPBuyCard = uiVIPBuyCard;
    }

    void OnClickSelf()
    {
        m_UIVIPBuyCard.OnChangeItem(m_nIndex);
    }
}
