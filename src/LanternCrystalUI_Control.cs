/*
 * Drives the VIP crystal trade window. Showing the window turns on a loading indicator and sends
 * an info request. Start registers handlers for the info result, for buy success and for buy
 * failure. The info result refreshes the VIP remaining label, builds the trade list and hides the
 * loading indicator. Success refreshes the label and shows either a max-reached tip or the
 * current/max crystal count, and failure shows the tip named by the server's error key. Hiding the
 * window clears the cached crystal data.
 */
using UnityEngine;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.Item;

public class LanternCrystalUI_Control : UIWnd
{
    [SerializeField]
    private LanternCrystal_TradeList m_TradeList;

    [SerializeField]
    private UILabel m_LblVipRemain;

    [SerializeField]
    private GameObject m_LoadingAni;

    public override void OnShowWnd(WndData wndData)
    {
        m_LoadingAni.SetActive(true);
        GameMsg_C2S_GetVipBuyCrystalInfo msg = new GameMsg_C2S_GetVipBuyCrystalInfo();
        NetworkMgr.SendMsg(msg);
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // Drop the cached crystal trade info, so a reopen shows only data from the fresh request
        // sent in OnShowWnd.
        LanternData.ClearLanternCrystalInfo();
        base.OnHideWnd();
    }

	
	void Start()
	{
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult,
            new NetMsgProcessor(OnGetVipBuyCrystalInfoResult));

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BuyCrystalSuc,
            new NetMsgProcessor(OnBuyCrystalSuc));

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BuyCrystalFail,
            new NetMsgProcessor(OnBuyCrystalFail));
	}

    /// <summary>
    /// Label and trade list are built only after the server's info arrives, so they read current
    /// LanternData.
    /// </summary>
    private void OnGetVipBuyCrystalInfoResult(GameMsgBase msg)
    {
        RefreshVipLbl();
        m_TradeList.InitTypeList();
        m_LoadingAni.SetActive(false);
    }

    private void RefreshVipLbl()
    {
        string remainCount = LanternData.RemainVipTradeCount.ToString();
        string MaxVipBuyCount = LanternData.m_CrystalTradeVipMaxCount.ToString();
        // The first slot of the argument array is left empty; the remaining count and the VIP
        // maximum fill the other two slots.
        string strTips = SystemTips.GetTipsContent("Lantern_Count_Enough", new string[]{string.Empty, remainCount, MaxVipBuyCount});

        m_LblVipRemain.text = strTips;
    }

    private void OnClickCloseBtn()
	{
		UIMgr.HideUI(UIID);
	}


    private void OnBuyCrystalSuc(GameMsgBase msg)
    {
        RefreshVipLbl();

        string tips = string.Empty;
        // Reaching the maximum exactly gets its own message; otherwise the tip shows current and
        // maximum crystal counts.
        if (LanternData.m_CurCrystalCount == LanternData.m_MaxCrystalCount)
        {
            tips = SystemTips.GetTipsContent("LanternCrystal_TradeMax");
        }
        else
        {
            tips = SystemTips.GetTipsContent("LanternCrystal_TradeSuc", new string[] {
                                    string.Empty,
                                    LanternData.m_CurCrystalCount.ToString(),
                                    LanternData.m_MaxCrystalCount.ToString() });
        }
        
        TipsBoxMgr.ShowOKTipsBox(tips, null);
    }

    private void OnBuyCrystalFail(GameMsgBase msg)
    {
        GameMsg_S2C_BuyCrystalFail msgReal = (GameMsg_S2C_BuyCrystalFail)msg;
        // The failure message carries a tips key, not display text; it is resolved through
        // SystemTips.
        string tips = SystemTips.GetTipsContent(msgReal.m_strError);
        TipsBoxMgr.ShowOKTipsBox(tips, null);
    }
}
