/*
 * Shows the first-recharge reward window: a grid of reward items plus a 3D copy of the main player
 * wearing the rewarded clothes and badge effects. The reward data comes from ChargeData. If that
 * data has not been fetched yet, showing the window sends a request, and the server response runs
 * the same InitData path through the processor registered in Start. InitData fills the item list
 * and starts the CreateModelPlayer coroutine, which OnHideWnd stops before destroying the model.
 * The recharge button checks the recharge function switch and the system setting, and the detail
 * button opens the rule window with the rule list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.Charge;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Charge;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Data.Setting;

public class FirstReChargeUI_Control : UIWnd
{
    [SerializeField]
    private FirstReChargeUI_ItemList m_ItemList;
    [SerializeField]
    private Transform m_DockTL;
    [SerializeField]
    private Transform m_DockBR;
    [SerializeField]
    private Camera m_DockCamera;
    [SerializeField]
    private PlayerScrutinizeControl m_PlayerScrutinizeCtrl;
    [SerializeField]
    private GameObject m_coinObject;
    [SerializeField]
    private GameObject m_GlodCoinObject;
    [SerializeField]
    private GameObject m_BindMBObject;

    private PlayerBase mModelPlayer;
    /// <summary>
    /// Set by OnHideWnd when it destroys the model. CreateModelPlayer checks it before attaching
    /// the UI camera, and OnShowWnd clears it for the next showing.
    /// </summary>
    private bool m_bNeedDestroyModel = false;

    public override void OnShowWnd(WndData wndData)
    {
        m_bNeedDestroyModel = false;
        // When the rule data is not yet loaded, InitData waits for OnGetFirstRechargeRewards;
        // otherwise the cached ChargeData is used straight away.
        if (!ChargeData.InitFirstRewardRuleFlag)
        {
            GameMsg_C2S_GetFirstPaymentRewards msg = new GameMsg_C2S_GetFirstPaymentRewards();
            NetworkMgr.SendMsg(msg);
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes);
        }
        else
        {
            InitData();
        }
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();

        // The name must match the string form used in InitData, because Unity's StopCoroutine by
        // name only stops coroutines that were started by name.
        StopCoroutine("CreateModelPlayer");

        if (mModelPlayer != null)
        {
            m_bNeedDestroyModel = true;
            mModelPlayer.DestroyUIRoleCamera();
            mModelPlayer.DestroyPlayerImmediate();
            mModelPlayer = null;
        }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes, OnGetFirstRechargeRewards);
    }

    private void OnGetFirstRechargeRewards(GameMsgBase msg)
    {
        InitData();
    }

    private void InitData()
    {
        // The coin panel is visible if either reward flag is set. When both are set, the bound-MB
        // icon wins because the McoinRewardFlag branch is tested first. With neither set, the
        // child icons keep their previous state but their parent is hidden.
        m_coinObject.SetActive(ChargeData.McoinRewardFlag || ChargeData.MoneyRewardFlag);
        if (ChargeData.McoinRewardFlag)
        {
            m_BindMBObject.SetActive(true);
            m_GlodCoinObject.SetActive(false);
        }
        else if (ChargeData.MoneyRewardFlag)
        {
            m_GlodCoinObject.SetActive(true);
            m_BindMBObject.SetActive(false);
        }
        InitRewardItemList(ChargeData.FirstChargeRewardsList);
        // Started by name so OnHideWnd can stop it while the model is still being built over
        // several frames.
        StartCoroutine("CreateModelPlayer", ChargeData.FirstChargeRewardsList);
    }

    private void InitRewardItemList(List<RewardItemElem> rewardList)
    {
        m_ItemList.InitRewardItemList(rewardList);
    }

    /// <summary>
    /// Builds the preview model step by step, yielding one frame for each step of each nested
    /// enumerator, so loading is spread out and the coroutine can be stopped between steps.
    /// </summary>
    private IEnumerator CreateModelPlayer(List<RewardItemElem> rewardList)
    {
        mModelPlayer = PlayerManager.CopyLogicDress(CommonLogicData.MainPlayer, false);
        mModelPlayer.gameObject.name = "UI_FirstReChargeModel";
        mModelPlayer.transform.position = new Vector3(0, -10, 0);
        IEnumerator itor = mModelPlayer.CreatePhysics(false, PhysicsType.Player);
        // Drives the physics setup enumerator by hand rather than yielding it, so each of its
        // steps costs exactly one frame here.
        while (itor.MoveNext())
        {
            yield return null;
        }
        mModelPlayer.CurrentStyle = PlayerStyleType.World;
        // For each reward, a cloth loads its body part from the item's atlas name plus ".clh" and
        // then its cloth effect. A badge loads one effect part for each gene map entry. Items
        // unknown to ItemDataMgr, and other kinds, are skipped.
        for (int i = 0; i < rewardList.Count; i++)
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID(rewardList[i].m_nItemID);
            if (itemInfo != null)
            {
                if (itemInfo.IsCloth())
                {
                    itor = mModelPlayer.LoadBodyPartAsync(itemInfo.m_nType, (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_strAtlas + ".clh", itemInfo.ExcludeItems, false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    itor = mModelPlayer.LoadClothEffect(itemInfo.m_nClothEffect, (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_ClothColor);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                if (itemInfo.IsBadge())
                {
                    if (itemInfo.m_aGeneMap.Count > 0)
                    {
                        foreach (DictionaryEntry de in itemInfo.m_aGeneMap)
                        {
                            GeneInfo geneInfo = (GeneInfo)de.Value;
                            itor = mModelPlayer.LoadEffectPartAsync(geneInfo.m_nGeneID, geneInfo.m_nParam1, geneInfo.m_nParam2, false);
                            while (itor.MoveNext())
                            {
                                yield return null;
                            }
                        }
                    }
                }
            }
        }

        // The camera and scrutinize target are attached only if the window was not hidden while
        // loading.
        if (!m_bNeedDestroyModel)
        {
            mModelPlayer.CreateUIRoleCamera(m_DockTL.position, m_DockBR.position, m_DockCamera, new CameraLevel(CameraLevel.UIPlayer), GameLayer.Player_UI_Secnod);
            m_PlayerScrutinizeCtrl.TargetPlayer = mModelPlayer;
        }
    }

    void OnClickRechargeBtn()
    {
        // Recharge goes ahead only when both the function switch and the charge setting allow it,
        // and the window closes after the request; otherwise a "not open" tip is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            MainLogic.RequestRecharge();
            UIMgr.HideUI(UIID);
        }
        else
        {
            String tipsText = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Recharge_RechargeNotOpen");
            TipsBoxMgr.ShowOKTipsBox(tipsText, null);
        }
    }

    void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }

    void OnClickDetail()
    {
        // Opens the rule window, which reads this list back from WndData.ExData.
        UIMgr.ShowUISync(UIFlag.UI_ReCharge, ChargeData.FirstChargeRewardRuleList);
    }
}
