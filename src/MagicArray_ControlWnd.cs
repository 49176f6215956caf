/*
 * Runs the magic-array summoning window: it shows the player's balances and the selected array's
 * price, currency icon, title and free-call cooldown, and it turns the call buttons into a server
 * request. A call goes from a button handler through PrepareCallMagicArray, which prefers a held
 * call item over currency and may show a confirmation first. Currency calls then pass through
 * CheckMoney, and every path ends in RequestCallMagicArray. Handlers registered in Start refresh
 * the balances and free-call markers, and on a successful call they swap the main UI for the
 * reward panel. m_CurMagicArray, m_nCurCallType, m_bIsFreeCall and the two tip flags carry state
 * between these steps, so ShowMagicArrayInfo has to run before any call.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.MagicArray;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.MagicArray;
using LoveDance.Client.Network.SystemSetting;

public class MagicArray_ControlWnd : UIWnd
{
    #region 子窗口
    [SerializeField]
    MagicArray_MagicList m_MagicList;
    [SerializeField]
    MagicArray_PreviewControl m_PreviewCtrl;
    [SerializeField]
    MagicArray_ExchangeControl m_ExchangeCtrl;
    [SerializeField]
    MagicArray_RewardControl m_RewardCtrl;
    [SerializeField]
    MagicArray_TipsControl m_TipsCtrl;
    #endregion

    #region 组件界面
    [SerializeField]
    GameObject m_GoMainUI;
    [SerializeField]
    GameObject m_GoArrayInfo;
    [SerializeField]
    GameObject m_GoShowArea;
    #endregion

    #region 粒子系统
    [SerializeField]
    ParticleSystem[] m_ParticleSys;
    #endregion

    #region 主界面：玩家财产
    [SerializeField]
    UILabel m_LabelPlayerMB;
    [SerializeField]
    UILabel m_LabelPlayerMBind;
    [SerializeField]
    UILabel m_LabelPlayerGold;
    #endregion

    #region 召唤阵信息
    [SerializeField]
    UISprite m_SpriteCallOnceMoney;
    [SerializeField]
    UILabel m_LabelCallOnceMoney;
    [SerializeField]
    UILabel m_LabelCallOnceTip;
    [SerializeField]
    UISprite m_SpriteCallTenMoney;
    [SerializeField]
    UILabel m_LabelCallTenMoney;
    [SerializeField]
    UILabel m_LabelCallTenTip;
    [SerializeField]
    UILabel m_LabelFreeCallCD;
    #endregion

    #region 阵纹介绍
    [SerializeField]
    UIImageButton m_BtnPreviewBtn;
    #endregion

    #region 主界面：标题和免费召唤符号
    [SerializeField]
    UISprite m_SpriteTitle;
    [SerializeField]
    UISprite[] m_SpriteGoldFree;
    [SerializeField]
    UISprite[] m_SpriteMBFree;
    [SerializeField]
    GameObject m_GoFreeEffect;
    [SerializeField]
    GameObject m_GoGoldArrayTip;
    [SerializeField]
    GameObject m_GoMBArrayTip;
    #endregion

    #region 内部变量
    /// <summary>
    /// Window to return to on Back; it keeps its earlier value when a show passes no extra data.
    /// </summary>
    UIFlag m_UIFrom;
    /// <summary>
    /// m_bFirstUseMoney forces the confirmation on the first currency call after a reset, and
    /// m_bNeedTips decides whether any confirmation appears. Both reset when the window opens, when
    /// the array changes and when the chosen call item changes.
    /// </summary>
    bool m_bFirstUseMoney = true;
    bool m_bNeedTips = true;
    
    MagicArrayInfo m_CurMagicArray;
    /// <summary>
    /// This starts at 0, so the first array shown always counts as a change.
    /// </summary>
    ushort m_nLastArrayIndex;
    /// <summary>
    /// Remaining free-call cooldown in seconds; zero means a free call is ready.
    /// </summary>
    float m_fCDTime;
    bool m_bCountDown;
    bool m_bIsFreeCall;
    /// <summary>
    /// 0 is a single call and 1 a ten call; the value is sent to the server as is.
    /// </summary>
    byte m_nCurCallType;
    /// <summary>
    /// Last item picked by CheckCallItem; picking a different item resets the tip flags.
    /// </summary>
    uint m_nCurCallItemID;
    #endregion

    #region 接口函数
    /// <summary>
    /// ExData must box an int, which is cast to the return flag. Every sub-panel and the array
    /// details start hidden, so the list and main UI show first.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_UIFrom = (UIFlag)(int)wndData.ExData;
        }
        m_PreviewCtrl.gameObject.SetActive(false);
        m_ExchangeCtrl.gameObject.SetActive(false);
        m_RewardCtrl.gameObject.SetActive(false);
        m_TipsCtrl.gameObject.SetActive(false);
        m_GoArrayInfo.SetActive(false);
        m_GoShowArea.SetActive(false);
        m_GoGoldArrayTip.SetActive(false);
        m_GoMBArrayTip.SetActive(false);

        m_MagicList.InitMagicArrayList();
        ShowMainUI();

        m_bFirstUseMoney = true;
        m_bNeedTips = true;

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // Each sub-panel's content is cleared before the base hides the window.
        m_PreviewCtrl.ClearPreview();
        m_ExchangeCtrl.ClearExchangeInfo();
        m_RewardCtrl.ClearReward();
        m_TipsCtrl.ClearTipBox();

        base.OnHideWnd();
    }
    #endregion

    #region 内部调用
    /// <summary>
    /// Loads the array at index and redraws the panel for it. An unknown index only logs an error
    /// and leaves m_CurMagicArray null.
    /// </summary>
    public void ShowMagicArrayInfo(ushort index)
    {
        m_CurMagicArray = MagicArrayData.GetMagicArrayInfoByIndex(index);
        if (m_CurMagicArray != null)
        {
            if (m_nLastArrayIndex != index)
            {
                m_bFirstUseMoney = true;
                m_bNeedTips = true;
            }
            // 重新显示召唤阵界面
            m_GoArrayInfo.SetActive(true);
            m_GoGoldArrayTip.SetActive(true);
            m_GoMBArrayTip.SetActive(true);

            // 记录当前阵列
            m_nLastArrayIndex = index;

            // 显示货币信息
            string moneyName = string.Empty;
            // Money codes 1, 3 and 2 pick the icon and name; any other code keeps the previous
            // icons and leaves the name empty.
            if (m_CurMagicArray.m_nMoneyType == 1)//jewels
            {
                moneyName = SystemTips.GetTipsContent("Goods_Mcoin");
                m_SpriteCallOnceMoney.spriteName = "Mb";
                m_SpriteCallTenMoney.spriteName = "Mb";
            }
            else if (m_CurMagicArray.m_nMoneyType == 3)//bind jewels
            {
                moneyName = SystemTips.GetTipsContent("Goods_MbindCoin");
                m_SpriteCallOnceMoney.spriteName = "Mbpink";
                m_SpriteCallTenMoney.spriteName = "Mbpink";
            }
            else if (m_CurMagicArray.m_nMoneyType == 2)//gold
            {
                moneyName = SystemTips.GetTipsContent("Goods_Gold");
                m_SpriteCallOnceMoney.spriteName = "jinquan";
                m_SpriteCallTenMoney.spriteName = "jinquan";
            }
            // Each icon is rescaled to fit its new sprite.
            Vector3 theScale = GlobalFunc.SpriteScale(m_SpriteCallOnceMoney.atlas, m_SpriteCallOnceMoney.spriteName);
            m_SpriteCallOnceMoney.transform.localScale = theScale;
            theScale = GlobalFunc.SpriteScale(m_SpriteCallTenMoney.atlas, m_SpriteCallTenMoney.spriteName);
            m_SpriteCallTenMoney.transform.localScale = theScale;

            // The first-call hint stays until a currency call on this array succeeds.
            if (m_CurMagicArray.m_bHasMoneyCall)
            {
                m_LabelCallOnceTip.text = string.Empty;
            }
            else
            {
                string firstTips = SystemTips.GetTipsContent("MagicArray_FirstTips", new string[] { string.Empty, moneyName });
                m_LabelCallOnceTip.text = firstTips;
            }
            m_LabelCallTenTip.text = SystemTips.GetTipsContent("MagicArray_TenCallTips");

            // The single-call price is written by DoCountDown instead, because it shows 0 while a
            // free call is ready.
            m_LabelCallTenMoney.text = m_CurMagicArray.m_nMoneyCountTen.ToString();

            // 显示召唤阵标题和预览按钮
            string arrayIcon = string.Empty;
            // Only arrays 1 and 2 set a title and a preview icon; any other index keeps the old
            // title and sets the button sprites to an empty name.
            if (index == 1)
            {
                m_SpriteTitle.spriteName = "xymfz_taitou_";
                arrayIcon = "xymfz_chanchu";
            }
            else if (index == 2)
            {
                m_SpriteTitle.spriteName = "xymfz_taitou_2";
                arrayIcon = "xymfz_chanchu_1";
            }
            m_BtnPreviewBtn.target.spriteName = arrayIcon;
            m_BtnPreviewBtn.target.MakePixelPerfect();
            m_BtnPreviewBtn.normalSprite = arrayIcon;
            m_BtnPreviewBtn.hoverSprite = arrayIcon;
            m_BtnPreviewBtn.pressedSprite = arrayIcon;
            m_BtnPreviewBtn.disabledSprite = arrayIcon;

            // One second is added to a non-zero cooldown. Example: 3600 becomes 3601 and first
            // reads 01:00:01, since the display truncates to whole seconds.
            if (m_CurMagicArray.m_nFreeChanceCD != 0)
                m_fCDTime = m_CurMagicArray.m_nFreeChanceCD + 1;
            else
                m_fCDTime = m_CurMagicArray.m_nFreeChanceCD;
            DoCountDown(m_fCDTime);
        }
        else
        {
            Debug.LogError("Magic Array not Exist ! Index: " + index.ToString());
        }
    }

    /// <summary>
    /// Shows the main panel with fresh balances and free-call markers; a successful call result
    /// hides it again.
    /// </summary>
    public void ShowMainUI()
    {
        m_GoMainUI.SetActive(true);
        ShowPlayerMoney();
        ShowFreeCallSign();
    }

    /// <summary>
    /// Lets other code turn the confirmation off; a first currency call, a new array or a new item
    /// turns it back on.
    /// </summary>
    public void SetNeedShowTips(bool need)
    {
        m_bNeedTips = need;
    }
    #endregion

    #region MonoBehaviour
    /// <summary>
    /// Registers handlers for free-call notices, call results and three messages that can change
    /// balances.
    /// </summary>
    void Start()
    {
        // 通知拥有免费召唤次数
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_NoticeFreeCallMagicArray, OnNoticeFreeCall);
        // 请求召唤阵返回响应
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestCallMagicArrayRes, OnGetCallMagicArrayRes);
        // 玩家属性变化
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RefreshMoney, OnRefreshMoney);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_C2S_ExchangeGoldByMcoinRes, OnRefreshMoney);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestItemOperRes, OnRefreshMoney);

        // 调整特效大小
        foreach (ParticleSystem partSys in m_ParticleSys)
        {
            // 调整自己的缩放
            Vector3 theScale = partSys.transform.localScale;
            // Each particle system's local scale is multiplied by the scale GetRootScale returns
            // for its object.
            theScale = Vector3.Scale(theScale, CommonFunc.GetRootScale(partSys.gameObject));
            partSys.transform.localScale = theScale;
        }
    }

    /// <summary>
    /// While counting, the cooldown shrinks by frame time and clamps at zero.
    /// </summary>
    void Update()
    {
        if (m_bCountDown)
        {
            if (m_fCDTime > 0)
            {
                m_fCDTime -= Time.deltaTime;
                if (m_fCDTime <= 0)
                {
                    m_fCDTime = 0;
                }
            }

            // The label is redrawn only every 15th frame, so the switch to the free state can lag
            // by up to 14 frames after the time reaches zero.
            if (Time.frameCount % 15 == 0)
            {
                DoCountDown(m_fCDTime);
            }
        }
    }
    #endregion

    #region 消息处理
    /// <summary>
    /// A notice for the shown array zeroes its cooldown so the free state appears at once; the
    /// markers for both arrays refresh either way.
    /// </summary>
    void OnNoticeFreeCall(GameMsgBase msg)
    {
        GameMsg_S2C_NoticeFreeCallMagicArray msgFreeCallInfo = (GameMsg_S2C_NoticeFreeCallMagicArray)msg;
        // 判断是否当前阵列
        if (m_CurMagicArray != null && m_CurMagicArray.m_nIndex == msgFreeCallInfo.m_nIndex)
        {
            m_fCDTime = 0;
            DoCountDown(m_fCDTime);
        }

        ShowFreeCallSign();
    }

    /// <summary>
    /// On success, the array's flags and the panel are updated, and the reward panel replaces the
    /// main UI. On failure, the error code is appended to the tip key; for example, code 3 reads
    /// MagicArray_CallMagicArrayRes_3.
    /// </summary>
    void OnGetCallMagicArrayRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestCallMagicArrayRes msgCallRes = (GameMsg_S2C_RequestCallMagicArrayRes)msg;

        if (msgCallRes.m_nErrorType == (byte)MagicArrayErrorType.EnErrType_None)
        {
            // 首次使用货币召唤
            if (!m_bIsFreeCall && m_nCurCallType == 0)
            {
                MagicArrayInfo arrayInfo = MagicArrayData.GetMagicArrayInfoByIndex(msgCallRes.m_nIndex);
                if (arrayInfo != null)
                {
                    arrayInfo.m_bHasMoneyCall = true;
                }
            }

            // 更新后台数据中最新的召唤阵
            if (m_CurMagicArray.m_nIndex == msgCallRes.m_nIndex)
            {
                // Redrawing reloads the array from MagicArrayData, so the countdown restarts from
                // the latest cooldown there.
                ShowMagicArrayInfo(msgCallRes.m_nIndex);
            }
            ShowPlayerMoney();
            //hide main ui
            m_GoMainUI.SetActive(false);
            m_RewardCtrl.gameObject.SetActive(true);
            m_RewardCtrl.InitReward(msgCallRes.m_nIndex, msgCallRes.m_nItemType, msgCallRes.m_nItemCount, msgCallRes.m_ListReward);
        }
        else
        {
            string callError = SystemTips.GetTipsContent("MagicArray_CallMagicArrayRes_" + msgCallRes.m_nErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(callError, null);
        }

        ShowFreeCallSign();
    }

    /// <summary>
    /// Shared by the money refresh, gold exchange and item operation messages.
    /// </summary>
    void OnRefreshMoney(GameMsgBase msg)
    {
        ShowPlayerMoney();
    }
    #endregion

    #region 内部方法
    // 倒计时显示
    void DoCountDown(float cdTime)
    {
        // A positive time shows the cooldown and the normal price; zero or less makes the next
        // single call free and stops the countdown.
        if (cdTime > 0)
        {
            m_bIsFreeCall = false;
            m_bCountDown = true;
            // CD显示
            int hour = (int)(cdTime % (24 * 60 * 60)) / (60 * 60);
            int minute = (int)(cdTime % (60 * 60)) / 60;
            int second = (int)(cdTime % 60);
            string theTime = hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2");
            m_LabelFreeCallCD.text = SystemTips.GetTipsContent("MagicArray_FreeCallCD", new string[]{string.Empty, theTime });
            // 金额显示
            m_LabelCallOnceMoney.text = m_CurMagicArray.m_nMoneyCount.ToString();
            // 免费召唤特效关闭
            m_GoFreeEffect.SetActive(false);
        }
        else
        {
            m_bIsFreeCall = true;
            m_bCountDown = false;
            // 没有CD显示
            m_LabelFreeCallCD.text = SystemTips.GetTipsContent("MagicArray_FreeCall");
            // 金额显示
            m_LabelCallOnceMoney.text = "0";
            // 免费召唤特效打开
            m_GoFreeEffect.SetActive(true);
        }
    }
    // 玩家财产显示
    void ShowPlayerMoney()
    {
        // Balances stay unchanged until the main player and its attributes exist.
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null && mainPlayer.RoleAttr != null)
        {
            m_LabelPlayerMB.text = mainPlayer.RoleAttr.Pt.ToString();
            m_LabelPlayerMBind.text = mainPlayer.RoleAttr.PtBind.ToString();
            m_LabelPlayerGold.text = mainPlayer.RoleAttr.Money.ToString();
        }
    }

    // 标识免费召唤次数显示
    void ShowFreeCallSign()
    {
        // Array 1 drives the gold-free markers and array 2 drives the MB-free markers.
        bool freeCall = MagicArrayData.HasFreeCallByIndex(1);
        for (int i = 0; i < m_SpriteGoldFree.Length; i++)
        {
            m_SpriteGoldFree[i].gameObject.SetActive(freeCall);
        }
        freeCall = MagicArrayData.HasFreeCallByIndex(2);
        for (int i = 0; i < m_SpriteMBFree.Length; i++)
        {
            m_SpriteMBFree[i].gameObject.SetActive(freeCall);
        }
    }

    // 准备召唤阵
    void PrepareCallMagicArray(byte callType)
    {
        // Nothing happens until an array is shown. A call item wins when CheckCallItem finds one
        // the player holds enough of, and the confirmation then names the item; otherwise it names
        // the currency price for callType.
        if (m_CurMagicArray != null)
        {
            // 记录召唤类型
            m_nCurCallType = callType;

            bool bUseItem = false;
            uint itemID = 0;
            uint itemCount = 0;
            // 检查物品是否足够，如果不够，则准备货币消耗
            CheckCallItem(callType, ref itemID, ref itemCount);

            uint moneyCount = 0;
            string theTips = string.Empty;
            if (itemID != 0 && itemCount != 0)
            {
                bUseItem = true;
                string itemName = GetItemName(itemID);
                theTips = SystemTips.GetTipsContent("MagicArray_UseItemCall", new string[] { string.Empty, itemCount.ToString(), itemName });
            }
            else
            {
                // 检查货币是否足够
                moneyCount = GetMoneyCostCount(callType);
                string moneyName = GetMoneyName(m_CurMagicArray.m_nMoneyType);

                theTips = SystemTips.GetTipsContent("MagicArray_UseMoneyCall", new string[] { string.Empty, moneyCount.ToString(), moneyName });

                // The first currency call after a reset turns the confirmation back on even if it
                // was switched off.
                if (m_bFirstUseMoney)
                {
                    m_bFirstUseMoney = false;
                    m_bNeedTips = true;
                }
            }
            // With tips on, an item call sends the request after confirmation, while a currency
            // call passes its price to CheckMoney. With tips off, the request goes out without a
            // balance check here.
            if (m_bNeedTips)
            {
                if (bUseItem)
                {
                    m_TipsCtrl.gameObject.SetActive(true);
                    m_TipsCtrl.ShowTipBoxNoData(theTips, RequestCallMagicArray, null, gameObject);
                }
                else
                {
                    m_TipsCtrl.gameObject.SetActive(true);
                    m_TipsCtrl.ShowTipBoxWithData(theTips, CheckMoney, moneyCount, null, null, gameObject);
                }
            }
            else
            {
                RequestCallMagicArray();
            }
        }
    }
    /// <summary>
    /// moneyCost must box a uint. The request is sent only if the balance in the array's money type
    /// covers the cost. Otherwise type 1 offers a recharge, and types 3 and 2 show a message box.
    /// </summary>
    void CheckMoney(object moneyCost)
    {
        uint mCost = (uint)moneyCost;
        uint playerCount = 0;
        if (m_CurMagicArray != null)
        {
            playerCount = GetMoneyPlayerCount(m_CurMagicArray.m_nMoneyType);
        }

        if (playerCount >= mCost)
        {
            RequestCallMagicArray();
        }
        else
        {
            string title = string.Empty;
            if (m_CurMagicArray.m_nMoneyType == 1)//jewels
            {
                RequestRecharge();
            }
            else if (m_CurMagicArray.m_nMoneyType == 3)//bind jewels
            {
                title = SystemTips.GetTipsContent("MagicArray_NotEnoughMBbind_no");
                TipsBoxMgr.ShowYesNoTipsBox(title, null,null);
            }
            else if (m_CurMagicArray.m_nMoneyType == 2)//gold
            {
                title = SystemTips.GetTipsContent("MagicArray_NotEnoughGlodCoin_no");
                TipsBoxMgr.ShowYesNoTipsBox(title, null, null);
            }
        }
    }

    /// <summary>
    /// The recharge offer appears only when both the recharge switch and the charge setting are on;
    /// otherwise a plain not-enough-money box is shown.
    /// </summary>
    void RequestRecharge()
    {
        string title = string.Empty;
        // 检查充值功能开关
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            title = SystemTips.GetTipsContent("MagicArray_NotEnoughMB");
            string rechargeMB = SystemTips.GetTipsContent("Goods_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(title, rechargeMB, DoRecharge, null);
        }
        else
        {
            title = SystemTips.GetTipsContent("MagicArray_NotEnoughMoney");
            TipsBoxMgr.ShowOKTipsBox(title, null);
        }
    }

    void DoRecharge()
    {
        MainLogic.RequestRecharge();
    }

    /// <summary>
    /// Picks the first entry in the array's item list whose required count for callType (0 single,
    /// 1 ten) is non-zero and within the player's total. itemID and itemCount stay as passed when
    /// no entry qualifies. Example: an entry that needs 10 for a ten call is skipped when the
    /// player holds 9.
    /// </summary>
    void CheckCallItem(byte callType, ref uint itemID, ref uint itemCount)
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null && mainPlayer.RoleItem != null)
        {
            for (int i = 0; i < m_CurMagicArray.m_ListCallItemInfo.Count; ++i)
            {
                MagicArrayCallItemInfo itemInfo = m_CurMagicArray.m_ListCallItemInfo[i];
                uint haveCount = (uint)mainPlayer.RoleItem.GetAllItemTotalCount(itemInfo.m_nItemType);
                uint theCount = 0;
                if (callType == 0)
                {
                    theCount = (uint)itemInfo.m_nItemCount;
                }
                else if (callType == 1)
                {
                    theCount = (uint)itemInfo.m_nItemCountTen;
                }
                if (theCount != 0 && haveCount >= theCount)
                {
                    itemID = itemInfo.m_nItemType;
                    itemCount = theCount;
                    if (m_nCurCallItemID != itemID)
                    {
                        m_nCurCallItemID = itemID;
                        m_bFirstUseMoney = true;
                        m_bNeedTips = true;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Any callType other than 0 or 1 costs 0.
    /// </summary>
    uint GetMoneyCostCount(byte callType)
    {
        uint count = 0;
        if (callType == 0)
        {
            count = (uint)m_CurMagicArray.m_nMoneyCount;
        }
        else if (callType == 1)
        {
            count = (uint)m_CurMagicArray.m_nMoneyCountTen;
        }
        return count;
    }
    /// <summary>
    /// An unknown money code or a missing player gives 0.
    /// </summary>
    uint GetMoneyPlayerCount(byte moneyType)
    {
        uint count = 0;
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null && mainPlayer.RoleAttr != null)
        {
            if (moneyType == 1)
            {
                count = mainPlayer.RoleAttr.Pt;
            }
            else if (moneyType == 3)
            {
                count = mainPlayer.RoleAttr.PtBind;
            }
            else if (moneyType == 2)
            {
                count = mainPlayer.RoleAttr.Money;
            }
        }
        return count;
    }
    /// <summary>
    /// Empty when ItemDataMgr has no entry for the ID.
    /// </summary>
    string GetItemName(uint itemID)
    {
        string name = string.Empty;
        CItemInfo itemInfo = ItemDataMgr.GetByID(itemID);
        if (itemInfo != null)
        {
            name = itemInfo.m_strName;
        }
        return name;
    }
    string GetMoneyName(byte moneyType)
    {
        string name = string.Empty;
        if (moneyType == 1)//jewels
        {
            name = SystemTips.GetTipsContent("Goods_Mcoin");
        }
        else if (moneyType == 3)//bind jewels
        {
            name = SystemTips.GetTipsContent("Goods_MbindCoin");
        }
        else if (moneyType == 2)//gold
        {
            name = SystemTips.GetTipsContent("Goods_Gold");
        }
        return name;
    }
    #endregion

    #region Btn Events
    /// <summary>
    /// Returns to the window recorded in OnShowWnd.
    /// </summary>
    void OnClickBackBtn()
    {
        UIMgr.ShowUISync(m_UIFrom, null, UIID);
    }

    void OnClickPreviewBtn()
    {
        if (m_CurMagicArray != null)
        {
            m_PreviewCtrl.gameObject.SetActive(true);
            m_PreviewCtrl.InitPreview(m_CurMagicArray.m_nIndex);
        }
    }

    void OnClickExchangeBtn()
    {
        m_ExchangeCtrl.gameObject.SetActive(true);
        m_ExchangeCtrl.RequestExchangeList();
    }

    // 召唤1次
    void OnClickCallOnceBtn()
    {
        // A free single call skips the item, price and confirmation checks, so the call type has
        // to be set here.
        if (m_bIsFreeCall)
        {
            m_nCurCallType = 0;
            RequestCallMagicArray();
        }
        else
        {
            PrepareCallMagicArray(0);
        }
    }

    // 召唤10次
    void OnClickCallTenBtn()
    {
        // Ten calls are never free here and always go through PrepareCallMagicArray.
        PrepareCallMagicArray(1);
    }

    /// <summary>
    /// Sends the current call type and array index, then waits on the result message that
    /// OnGetCallMagicArrayRes handles.
    /// </summary>
    void RequestCallMagicArray()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestCallMagicArray()
        {
            m_nCallType = m_nCurCallType,
            m_nIndex = m_CurMagicArray.m_nIndex
        });
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_RequestCallMagicArrayRes);
    }
    #endregion
}
