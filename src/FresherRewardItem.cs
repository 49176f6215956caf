/*
 * Shows one entry of the fresher reward list. SetItem fills a pooled grid of goods views from
 * every reward group (its items plus any money), reports the height it used back to the owning
 * list so the next entry goes below it, and sets the day label and claim button from the entry's
 * state. A click on the button sends a claim request, first checking money and asking for
 * confirmation when the state is ReceiveAgain. While enabled, the entry listens for the list's
 * new-guide broadcast and may attach a guide arrow to itself.
 */
using UnityEngine;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using GuideArrow = LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;

using LoveDance.Client.Common.Messengers;

public class FresherRewardItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LabelDay;
    [SerializeField]
    private UILabel m_LabelGetReward;
    [SerializeField]
    private UIImageButton m_ImageBtnGetReward;

    [SerializeField]
    private UILabel m_LabelBtn;

    [SerializeField]
    private GameObject m_Effect;

    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_GoodsItemPrefab;
    [SerializeField]
    private int m_CellInterval;

    [SerializeField]
    private Transform m_NewGuideDock;
    [SerializeField]
    private Transform m_NewGuideDockTL;
    [SerializeField]
    private Transform m_NewGuideDockBR;

    [SerializeField]
    private DragablePanelItemShow m_ItemShow;

    /// <summary>
    /// Entry from the last SetItem call; OnClickGetReward and RequestGetRewardMsg read it, so
    /// SetItem must run before a click, while ShowNewGuideArrow tolerates null.
    /// </summary>
    private FresherRewardInfo m_Info;

    /// <summary>
    /// Pool of goods views, created on the first SetItem and reset on every call so a reused entry
    /// does not keep another day's goods.
    /// </summary>
    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;

    /// <summary>
    /// Supplies the camera used to project guide dock corners to screen space; the list sets it
    /// before SetItem for day entries.
    /// </summary>
    private UIFresherRewardCtrl m_RewardCtrl;

	public void SetItem(FresherRewardInfo info, FresherRewardItemList fresherRewardItemList)
    {
        m_Info = info;

        int itemTotalCount = 0;

        // The effect is hidden first and turned back on only in the UnReceived branch below.
        m_Effect.SetActive(false);
       
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_GoodsItemPrefab, m_SimpleGrid);
        }
        Clear();

        for (int rewardTypeIndex = 0; rewardTypeIndex < info.m_ListReward.Count; rewardTypeIndex++)
        {
            RewardItemAndMoney rewardItem = info.m_ListReward[rewardTypeIndex];
            // Reward type 1 marks a group as VIP, and every cell from that group, its money cell
            // included, is flagged that way.
            bool isVipReward = rewardItem.m_nRewardType == 1;

            for (int itemIndex = 0; itemIndex < rewardItem.m_ListRewardItems.Count; itemIndex++)
            {
                RewardItemElem itemElem = rewardItem.m_ListRewardItems[itemIndex];

                // OccupyItem may return null; that reward is then skipped and not counted toward
                // the entry's height.
                GlobUI_GoodsItem goodsItem = m_ItemCache.OccupyItem();
                if (goodsItem != null)
                {
                    goodsItem.InitGlobItem(itemElem.m_nItemID, itemElem.m_nCount, itemElem.m_nMatune);

                    goodsItem.IsVipReward = isVipReward;

                    itemTotalCount++;
                }
            }

            // Money gets its own cell only when positive.
            if (rewardItem.m_nMoney > 0)
            {
                GlobUI_GoodsItem goodsItem = m_ItemCache.OccupyItem();
                if (goodsItem != null)
                {
                    goodsItem.InitMoney(rewardItem.m_nMoney);
                    goodsItem.IsVipReward = isVipReward;

                    itemTotalCount++;
                }
            }
        }

        // Rounds the cell count up to whole rows: 7 cells with 4 per line gives 1 row plus 1 for
        // the remainder, so 2 rows; zero cells give zero rows.
        int rowCount = itemTotalCount / m_SimpleGrid.MaxPerLine;
        if (itemTotalCount % m_SimpleGrid.MaxPerLine != 0)
        {
            rowCount++;
        }

        if (fresherRewardItemList != null)
        {
            // The entry's height is rows times CellHeight plus m_CellInterval, subtracted from the
            // list's running Y shift; for example 2 rows of 80 plus 20 moves the next entry 180
            // lower.
            float shift = rowCount * m_SimpleGrid.CellHeight;
            shift += m_CellInterval;

            fresherRewardItemList.AddShift(-Mathf.RoundToInt(shift));
        }

        // The day label is formatted with the ID; ID 0 marks the all-sign entry, which gets other
        // text and hides both the claim label and the button.
        m_LabelDay.text = SystemTips.GetTipsContent("SevenDay_Day", string.Empty, info.m_nID.ToString());

        if (info.m_nID == 0)
        {
            m_LabelDay.text = SystemTips.GetTipsContent("SevenDay_AllSign", string.Empty, info.m_nID.ToString());
            m_LabelGetReward.gameObject.SetActive(false);
            m_ImageBtnGetReward.gameObject.SetActive(false);
        }
        else
        {
            // CannotReceive shows a disabled button; ReceiveAgain and UnReceived enable it with
            // different text, UnReceived also showing the effect; Received swaps the button for a
            // claimed label. Any other state leaves the label and button as they were.
            if (info.m_bState == FresherRewardState.CannotReceive)
            {
                m_LabelGetReward.gameObject.SetActive(true);
                m_LabelBtn.text = SystemTips.GetTipsContent("SevenDay_UnReceived");
                m_ImageBtnGetReward.gameObject.SetActive(true);
                m_ImageBtnGetReward.isEnabled = false;
            }
            else if (info.m_bState == FresherRewardState.ReceiveAgain)
            {
                m_LabelGetReward.gameObject.SetActive(false);
                m_ImageBtnGetReward.gameObject.SetActive(true);
                m_ImageBtnGetReward.isEnabled = true;
                m_LabelBtn.text = SystemTips.GetTipsContent("SevenDay_ReceiveAgain");
            }
            else if (info.m_bState == FresherRewardState.UnReceived)
            {
                m_LabelGetReward.gameObject.SetActive(false);
                m_ImageBtnGetReward.gameObject.SetActive(true);
                m_ImageBtnGetReward.isEnabled = true;
                m_LabelBtn.text = SystemTips.GetTipsContent("SevenDay_UnReceived");
                m_Effect.SetActive(true);
            }
            else if (info.m_bState == FresherRewardState.Received)
            {
                m_ImageBtnGetReward.gameObject.SetActive(false);
                m_LabelGetReward.gameObject.SetActive(true);
                m_LabelGetReward.text = SystemTips.GetTipsContent("SevenDay_HasGetReward");
            }
        }
    }

    public void SetRewardCtrl(UIFresherRewardCtrl ctrl)
    {
        m_RewardCtrl = ctrl;
    }

    /// <summary>
    /// Binds the item-show helper to the scroll panel and sets the init flag that the list checks
    /// through HasInit before calling this for a day entry.
    /// </summary>
    public void SetDragPanel(UIDraggablePanel m_DragPanel)
    {
        if (m_ItemShow != null)
        {
            m_ItemShow.InitItem(m_DragPanel.panel);
        }

        m_HasInit = true;
    }

    /// <summary>
    /// 清除缓存
    /// </summary>
    public void Clear()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }

    /// <summary>
    /// Subscribed only while enabled, so only active entries react to the list's broadcast;
    /// OnDisable removes the same handler.
    /// </summary>
    void OnEnable()
    {
        Messenger.AddListener("NewGuide_FresherRewardListInit", ShowNewGuideArrow);
    }

    void OnDisable()
    {
        Messenger.RemoveListener("NewGuide_FresherRewardListInit", ShowNewGuideArrow);
    }

    /// <summary>
    /// ReceiveAgain costs money: the player's money is compared with the configured re-claim price,
    /// showing either a shortage notice or a yes/no box whose yes sends the request. Every other
    /// state sends at once, and with no main player nothing happens.
    /// </summary>
    private void OnClickGetReward()
    {
        if (m_Info.m_bState == FresherRewardState.ReceiveAgain)
        {
            PlayerBase MainPlayer = CommonLogicData.MainPlayer;
            if (MainPlayer != null)
            {
                if ((long)MainPlayer.RoleAttr.Money < AllActivityData.m_FresherRewardDataInfo.m_nRecvAgainMoney)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("SevenDay_LessMoney"), null);
                }
                else
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("SevenDay_SpendGlodsTips", string.Empty, AllActivityData.m_FresherRewardDataInfo.m_nRecvAgainMoney.ToString()), RequestGetRewardMsg, null);
                }
            }
        }
        else
        {
            RequestGetRewardMsg();
        }
    }

    private void RequestGetRewardMsg()
    {
        // Only the entry ID is sent; the wait ends on the server's success or fail reply, which
        // UIFresherRewardCtrl handles.
        GameMsg_C2S_GetFresherReward msg = new GameMsg_C2S_GetFresherReward()
        {
            m_nID = m_Info.m_nID,

        };
        NetworkMgr.SendMsg(msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetFresherRewardSuc, GameMsgType.MSG_S2C_GetFresherRewardFail);
    }

    /// <summary>
    /// 新手引导领取福利时显示箭头
    /// </summary>
    private void ShowNewGuideArrow()
    {
        // An arrow is attached only in the welfare guide step with guide quest state 4, on the
        // current day's entry while that day is still UnReceived. A blocking guide also gets the
        // screen rectangle of the TL/BR docks, projected with the controller's camera; otherwise a
        // bottom-to-top arrow is attached.
        if (NeedShowGuide())
        {
            if (NewGuideData.m_GuideQuestState == 4)
            {
                if (m_Info != null)
                {
                    if (m_Info.m_nID == AllActivityData.m_FresherRewardDataInfo.m_CurrentDay)
                    {
                        FresherRewardState state = AllActivityData.m_FresherRewardDataInfo.GetStateById(m_Info.m_nID);
                        if (state == FresherRewardState.UnReceived)
                        {
                            if (NewGuideData.m_GuideBlocking)
                            {
                                Vector3 screenPosTL = m_RewardCtrl.MainCamera.WorldToScreenPoint(m_NewGuideDockTL.position);
                                Vector3 screenPosBR = m_RewardCtrl.MainCamera.WorldToScreenPoint(m_NewGuideDockBR.position);
                                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDock, GuideArrow.GuideArrowDir.T2B, screenPosTL, screenPosBR);
                            }
                            else
                            {
                                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDock, GuideArrow.GuideArrowDir.B2T);
                            }
                        }
                    }
                }
            }
        }
    }

    private bool NeedShowGuide()
    {
        return NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideGetWelfare;
    }

}
