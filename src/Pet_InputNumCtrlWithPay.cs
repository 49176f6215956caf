/*
 * Drives a quantity-and-pay panel for buying one mall good. Opening it builds the allowed quantity
 * tiers, the tier buttons update the shown cost, and the OK button checks the player's balances
 * before asking for confirmation. The balance check walks gold, bound MB and MB in that order,
 * carries any shortfall from one currency into the next, and collects a per-currency summary
 * string. Depending on where the walk ends, it shows a plain confirm, a confirm that lists the
 * extra currencies, or a recharge prompt. Confirming sends a mall buy message for the selected
 * tier and closes the panel, which clears the stored good and count.
 */
using System.Collections.Generic;
using UnityEngine;

using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Logic;
using LoveDance.Client.Network.SystemSetting;

public class Pet_InputNumCtrlWithPay : MonoBehaviour
{
    [SerializeField] private UILabel m_txtPay;
    [SerializeField] private UICheckboxExtern[] m_checkBoxCount;
    [SerializeField] private UILabel[] m_labelCount;

    /// <summary>
    /// Holds the quantity of the selected tier (1, 5, 10 or 20), not its index, and is 0 once the
    /// panel is closed.
    /// </summary>
    private int m_nCurCount = 0;
    private MallGood m_curMallGood;
    /// <summary>
    /// Lists the offered quantity tiers in ascending order, one entry per nonzero price field of
    /// the good, so entry i matches check box i.
    /// </summary>
    private List<byte> m_listPrices;
    /// <summary>
    /// Sets the fallback order for the balance walk: a payment that starts at one entry can spill
    /// only into the entries after it.
    /// </summary>
    private Pay_Type[] m_arrPayType = { Pay_Type.GlodCoin, Pay_Type.MBbind, Pay_Type.MB };
    /// <summary>
    /// 界面初始化
    /// </summary>
    /// <param name="mallGood">商品</param>
    public void InitInputNumWnd(MallGood mallGood)
    {
        // Each nonzero price field adds its tier, so a good with m_nPrice 0 but m_nPrice1 set
        // offers 5 as its first tier.
        m_listPrices = new List<byte>();
        if (mallGood.m_nPrice > 0)
        {
            m_listPrices.Add(1);
        }
        if (mallGood.m_nPrice1 > 0)
        {
            m_listPrices.Add(5);
        }
        if (mallGood.m_nPrice2 > 0)
        {
            m_listPrices.Add(10);
        }
        if (mallGood.m_nPrice3 > 0)
        {
            m_listPrices.Add(20);
        }
        // m_labelCount is indexed by the same i, so it needs at least as many entries as
        // m_checkBoxCount.
        for (int i = 0; i < m_checkBoxCount.Length; i++)
        {
            if (i < m_listPrices.Count)
            {
                m_labelCount[i].text = m_listPrices[i] + SystemTips.GetTipsContent("ItemBag_Unit");
                m_labelCount[i].gameObject.SetActive(true);
                m_checkBoxCount[i].gameObject.SetActive(true);
            }
            else
            {
                m_labelCount[i].gameObject.SetActive(false);
                m_checkBoxCount[i].gameObject.SetActive(false);
            }
        }
        m_checkBoxCount[0].CheckedInstantly = true;
        // The good must be stored before OnClick_One, because SetCurCount reads its pay type,
        // price and discount.
        m_curMallGood = mallGood;
        OnClick_One();
        this.gameObject.SetActive(true);
    }

	private void OnClick_One()
	{
        SetCurCount(0);
	}
	private void OnClick_Five()
	{
        SetCurCount(1);
    }
	private void OnClick_Ten()
	{
        SetCurCount(2);
    }
	private void OnClick_Twenty()
	{
	    SetCurCount(3);
	}

    private void QueryWhetherNeedCharge()
    {
        string strContent = SystemTips.GetTipsContent("Goods_AskForCharge");
        string strTitle = SystemTips.GetTipsContent("All_Recharge");
        // Only the Yes answer leads anywhere, through AskForCharge; No passes a null callback.
        TipsBoxMgr.ShowYesNoTipsBox(strContent, strTitle, AskForCharge, null);
    }
    private void AskForCharge()
    {
        // Recharge is requested only when both the function switch and the charge setting allow
        // it; otherwise the player gets a not-open notice.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && LoveDance.Client.Data.Setting.SystemSetting.IsOpenCharge())
        {
            MainLogic.RequestRecharge();
        }
        else
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
    }

    /// <summary>
    /// 计算某种货币是否够用
    /// </summary>
    /// <param name="curType">要计算的货币种类</param>
    /// <param name="nNeedValue">需要多少某种货币</param>
    /// <param name="nDiscount">打折率</param>
    /// <returns>剩余多少某种货币。小于0则数量不足</returns>
    private long CheckCanUseType(Pay_Type curType, long nNeedValue, uint nDiscount)
    {
        long nResult = 0;
        // Applies the discount as a percentage before subtracting: a need of 200 at discount 80
        // costs 160, so a balance of 100 gold gives -60. A missing main player, or a type outside
        // the three currencies, yields 0, which callers read as just enough.
        long nSureNeedValue = (long)(nNeedValue * (nDiscount / 100.0f));
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            switch (curType)
            {
                case Pay_Type.GlodCoin:
                    nResult = mainPlayer.RoleAttr.Money - nSureNeedValue;
                    break;

                case Pay_Type.MBbind:
                    nResult = mainPlayer.RoleAttr.PtBind - nSureNeedValue;
                    break;

                case Pay_Type.MB:
                    nResult = mainPlayer.RoleAttr.Pt - nSureNeedValue;
                    break;

                default:
                    break;
            }
        }
        else
        {
            Debug.LogError("Pet_InputNumCtrlWithPay CheckCanUseType, NewPlayer can not be null.");
        }

        return nResult;
    }

    private string MakePayString(Pay_Type payType, long nUseValue)
    {
        string strPay = string.Empty;

        switch (payType)
        {
            case Pay_Type.GlodCoin:
                strPay = "Goods_Pay_Show_Glod";
                break;

            case Pay_Type.MBbind:
                strPay = "Goods_Pay_Show_MBbind";
                break;

            case Pay_Type.MB:
                strPay = "Goods_Pay_Show_MB";
                break;

            default:
                break;
        }

        // A zero amount adds nothing to the summary, so a currency that contributed nothing is
        // left out.
        if (nUseValue == 0)
            return string.Empty;

        return SystemTips.GetTipsContent(strPay, string.Empty, nUseValue.ToString());
    }

    /// <summary>
    /// 计算并提示弹窗
    /// </summary>
    /// <param name="payType">货币类型</param>
    /// <param name="nValue">价格</param>
    /// <param name="nDiscount">打折百分比</param>
    /// <param name="nUseChangePercent">折算百分比（绑元10为10%，金币0.8为80%）</param>
    private void MathAndShowSureTipsWnd(Pay_Type payType, uint nValue, uint nDiscount, byte nUseChangePercent)
    {
        // payCompare is the currency tested in the current pass, and nCurValue is the amount still
        // owed in it.
        Pay_Type payCompare = payType;
        long nCurValue = nValue;
        string strPaySource = string.Empty;

        long nChangePrice = 0;

        // For split pricing, the gold share is nUseChangePercent of the price and the rest is the
        // bound MB share, e.g. price 100 at 80 gives 80 gold and 20 bound MB; the walk starts at
        // gold.
        if (payType == Pay_Type.MBbindAndGlodCoinPencent)
        {
            nCurValue = nValue * nUseChangePercent / 100;
            nChangePrice = (long)nValue * (100 - nUseChangePercent) / 100;
            payCompare = Pay_Type.GlodCoin;
        }

        long nOldValue = 0;
        // Entries before the tested currency are skipped, so after a spill the next pass picks up
        // the next array entry.
        for (int i = 0; i < m_arrPayType.Length; i++)
        {
            if (m_arrPayType[i] != payCompare)
            {
                continue;
            }            
            nOldValue = nCurValue;
            nCurValue = CheckCanUseType(payCompare, nCurValue, nDiscount);

            // The split type always moves on from gold, even when gold suffices, because its bound
            // share still has to be charged.
            bool bGoldShare = (payType == Pay_Type.MBbindAndGlodCoinPencent && payCompare == Pay_Type.GlodCoin);
            if (nCurValue < 0 || bGoldShare)
            {
                // 如果是Type2，特殊处理
                if (bGoldShare)
                {
                    nCurValue = 0;
                }
                // On a shortfall, the old amount plus the negative remainder is what this currency
                // covers: a gold need of 200 at discount 100 against a balance of 150 leaves -50
                // and lists 150 gold. For the gold share the remainder was zeroed, so the full
                // share is listed.
                strPaySource += MakePayString(payCompare, nOldValue + nCurValue);
                // 处理绑元和金币折算的扣除
                if (bGoldShare)
                {
                    // The next pass then tests the bound MB share instead of any gold shortfall.
                    nCurValue += nChangePrice;
                }
                // Leaving at the last currency skips the Abs below, so a shortfall stays negative
                // and leads to the recharge prompt.
                if (i + 1 >= m_arrPayType.Length)
                {
                    break;
                }
                payCompare = m_arrPayType[i + 1];
            }
            else
            {
                // This currency covers the rest, so the walk ends here.
                strPaySource += MakePayString(payCompare, nOldValue);
                break;
            }
           
            // Turns the shortfall into the positive amount the next currency must cover, e.g. -50
            // becomes 50, which CheckCanUseType discounts again in the next pass.
            nCurValue = System.Math.Abs(nCurValue);
        }

        // A split payment whose walk ended on bound MB counts as paid in its own currencies, not
        // as a spill.
        bool bIsSpecial = (payType == Pay_Type.MBbindAndGlodCoinPencent && payCompare == Pay_Type.MBbind);

        // Ending in the starting currency means no other currency was drawn on, so this shows a
        // plain confirm if the balance held and the recharge prompt otherwise.
        if (payCompare == payType || bIsSpecial)
        {
            if (nCurValue >= 0)
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Pet_MallSureBuy"), SureBuy);
            }
            else
            {
                QueryWhetherNeedCharge();
            }          
        }
        else if (nCurValue < 0)
        {
            QueryWhetherNeedCharge();
        }
        else
        {
            // Here another currency covers part of the cost. The confirm text names the amounts
            // gathered in strPaySource, and the text chosen depends on the starting type and on
            // the currency where the walk ended.
            switch (payType)
            {
                case Pay_Type.MBbind:
                    TipsBoxMgr.ShowYesNoTipsBox(
                        SystemTips.GetTipsContent("Goods_Pay_Extra_Mbind", string.Empty, strPaySource), SureBuy);
                    break;
                case Pay_Type.MBbindAndGlodCoinPencent:
                case Pay_Type.GlodCoin:
                    if (payCompare == Pay_Type.MB)
                    {
                        TipsBoxMgr.ShowYesNoTipsBox(
                            SystemTips.GetTipsContent("Goods_Pay_Extra_GlodMbind", string.Empty, strPaySource),
                            SureBuy);
                    }
                    else if (payCompare == Pay_Type.MBbind)
                    {
                        TipsBoxMgr.ShowYesNoTipsBox(
                            SystemTips.GetTipsContent("Goods_Pay_Extra_Glod", string.Empty, strPaySource), SureBuy);
                    }
                    break;
            }
        }
    }

	//确定
	private void OnClick_OK()
	{
	    // The balance check uses the good's m_nPrice together with its pay type, discount and
	    // split percent.
	    MathAndShowSureTipsWnd((Pay_Type)m_curMallGood.m_nPayType, m_curMallGood.m_nPrice, m_curMallGood.m_nDiscount, (byte)m_curMallGood.m_nUseChangePercent);
	}

    private void SureBuy()
    {
        GameMsg_C2S_MallBuy buyMsg = new GameMsg_C2S_MallBuy();
        buyMsg.nBuyFromType = (byte)MallBuyType.MALLBUYTYPE_MAIN;
        // Translates the selected quantity back into its tier index and writes it into the good
        // before it becomes a PeddleGood; a count of 0 leaves the index as it was.
        switch (m_nCurCount)
        {
            case 1:
                m_curMallGood.m_nIndexInMap = 0;
                break;
            case 5:
                m_curMallGood.m_nIndexInMap = 1;
                break;
            case 10:
                m_curMallGood.m_nIndexInMap = 2;
                break;
            case 20:
                m_curMallGood.m_nIndexInMap = 3;
                break;
        }
        PeddleGood oneGood = MallUtil.TransGoodToPeddle(m_curMallGood);
        buyMsg.AddGood(oneGood);
        NetworkMgr.SendMsg(buyMsg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_MALL_BUYRESULT);

        // Closing clears m_curMallGood, so it has to come after the good has been added to the
        // message.
        OnClick_Close();
    }

    //关闭
    private void OnClick_Close()
    {
        m_curMallGood = null;
        m_nCurCount = 0;
        gameObject.SetActive(false);
    }
    
    private void SetCurCount(int nCount)
    {
        // Stops the call when InitInputNumWnd has not yet built the tiers.
        if (m_listPrices == null)
        {
            Debug.LogError("Pet_InputNumCtrlWithPay SetCurCount,m_listPrices can not be null");
            return;
        }
        if (m_listPrices.Count == 0)
        {
            Debug.LogError("Pet_InputNumCtrlWithPay SetCurCount,Item prices's count can not be 0.");
            return;
        }

        // nCount is a tier index, not a quantity: with tiers 1, 5 and 10, index 1 selects 5.
        m_nCurCount = m_listPrices[nCount];
        // The shown cost is base price times quantity times discount, divided by 100 in integer
        // math: price 30, 5 pieces and discount 80 give 12000 / 100 = 120.
        string strPayUnit = SwitchPayStringByType(m_curMallGood.m_nPayType, (uint)(m_curMallGood.m_nPrice * m_nCurCount * m_curMallGood.m_nDiscount) / 100);
        m_txtPay.text = SystemTips.GetTipsContent("Pet_MallPay") + strPayUnit;
    }

    private string SwitchPayStringByType(byte nPayType, uint nPayValue)
    {
        string str = string.Empty;
        // Reads the pay type as Money_Type here, while the balance walk reads it as Pay_Type; a
        // value matching no case gives an empty string.
        switch ((Money_Type)nPayType)
        {
            case Money_Type.GoldCoin:
                str = SystemTips.GetTipsContent("Goods_Pay_Show_Glod", string.Empty, nPayValue.ToString());
                break;
            case Money_Type.MB:
                str = SystemTips.GetTipsContent("Goods_Pay_Show_MB", string.Empty, nPayValue.ToString());
                break;
            case Money_Type.MBbind:
                str = SystemTips.GetTipsContent("Goods_Pay_Show_MBbind", string.Empty, nPayValue.ToString());
                break;
            default:
                break;
        }

        return str;
    }
}
