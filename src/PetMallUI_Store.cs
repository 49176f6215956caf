/*
 * Runs the store tab. It keeps which goods type is listed (pet eggs or pet items), works out the
 * page count, fills the page label and passes the listing to PetMallUI_StoreList. Items call
 * ShowInputNumCtrl to open the quantity-and-pay dialog. The server's buy result comes back through
 * OnBuyResult, which shows a success tip, offers a recharge when cash is short, or otherwise logs
 * the code and shows a general error.
 */
using UnityEngine;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Common;

public class PetMallUI_Store : NetMonoBehaviour
{
    [SerializeField]
    private PetMallUI_StoreList m_StoreList;

    /// <summary>
    /// Goods per page, used both for the page count here and for slicing goods in
    /// PetMallUI_StoreList.
    /// </summary>
    [SerializeField]
    private int m_nItemCount;

    [SerializeField]
    private Pet_InputNumCtrlWithPay m_InputNumCtrl;

    [SerializeField]
    private UILabel m_txtPage;

    [SerializeField]
    private UICheckboxExtern m_cbEggTab;

    #region Private Value
    /// <summary>
    /// Set by InitStore and read by each unit when it syncs its page with the grid.
    /// </summary>
    private int m_nMaxPage;
    private GoodsType m_curGoodsType = GoodsType.PET_EGG;
    #endregion

    #region Public Value
    public GoodsType CurGoodsType { get { return m_curGoodsType; } }
    public int ItemCount { get { return m_nItemCount; } }
    public int MaxPage { get { return m_nMaxPage; } }
    #endregion

    #region Unity Fun
    void Start()
    {
        // Registered once, in Start.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_BUYRESULT, new LoveDance.Client.Network.NetMsgProcessor(OnBuyResult));
    }
    #endregion

    #region Net Msg

    private void OnBuyResult(LoveDance.Client.Network.GameMsgBase msg)
    {
        GameMsg_S2C_MallMallBuyResult buyReuslt = (GameMsg_S2C_MallMallBuyResult)msg;
        
        switch ((MallReturnType)buyReuslt.nResult)
        {
            case MallReturnType.MALL_OK:
                LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_MallPayOK"), null);
                break;
            case MallReturnType.MALL_BILL_CASH_NOTENOUGH:
                string strMsg = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Goods_AskForCharge");
                string okMsg = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("All_Recharge");
                // Cash shortfall asks yes or no, and the yes button leads to AskForCharge.
                LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(strMsg, okMsg, (LoveDance.Client.Logic.Tips.CallBKNoData)AskForCharge, null);
                break;
            default:
                UnityEngine.Debug.Log("PetMallUI_Store OnBuyResult, Buy Error:" + (MallReturnType)buyReuslt.nResult);
                LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Mall_Param_Error"), null);
                break;
        }

    }

    /// <summary>
    /// 金钱不够时调用，是否要去充值
    /// </summary>
    private void AskForCharge()
    {
        
        // A recharge needs both the function switch and the charge setting to be on; otherwise the
        // player only gets a "recharge not open" tip.
        if (LoveDance.Client.Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(LoveDance.Client.Common.FunctionSwitch.Recharge) &&
            LoveDance.Client.Data.Setting.SystemSetting.IsOpenCharge())
        {
            MainLogic.RequestRecharge();
        }
        else
        {
            LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Recharge_RechargeNotOpen"), null);
        }
    }

    #endregion

    #region Public Fun
    public void OnClick_EggPage()
    {
        InitStore(true);
    }

    public void OnClick_ItemPage()
    {
        InitStore(false);
    }

    /// <summary>
    /// Switching goods type always restarts at page 0 and recomputes the page count for the new
    /// type.
    /// </summary>
    public void InitStore(bool isEggPage)
    {
        if (isEggPage)
        {
            m_curGoodsType = GoodsType.PET_EGG;
        }
        else
        {
            m_curGoodsType = GoodsType.PET_ITEM;
        }

        m_nMaxPage = MathMaxPage();
        m_StoreList.InitEggList(0);
    }

    public void RefreshPage(int curPage)
    {
        if (m_txtPage == null)
        {
            Debug.LogError("PetMallUI_Store ShowInputNumCtrl ,m_txtPage can not be null.");
        }
        // Pages are counted from zero inside the code and from one on screen, so page 0 of 3 reads
        // "1/3".
        m_txtPage.text = (curPage + 1).ToString() + "/" + m_nMaxPage;
    }

    public void ShowInputNumCtrl(MallGood mallGood)
    {
        if (m_InputNumCtrl == null)
        {
            Debug.LogError("PetMallUI_Store ShowInputNumCtrl ,m_InputNumCtrl can not be null.");
        }
        m_InputNumCtrl.InitInputNumWnd(mallGood);
    }

    public int MathMaxPage()
    {
        int petCount = PetMallData.GetInfoCount(m_curGoodsType);
        // Ceiling division: 7 goods at 3 per page gives (7 + 2) / 3 = 3 pages, 6 goods give 2
        // pages, and none give 0.
        petCount = (petCount + m_nItemCount - 1) / m_nItemCount;
        return petCount;
    }

    public void ResetStore()
    {
        // Only the egg tab checkbox is reset here; the goods type itself changes when InitStore
        // runs.
        if (m_cbEggTab != null)
        {
            m_cbEggTab.CheckedInstantly = true;
        }
    }

    #endregion
}
