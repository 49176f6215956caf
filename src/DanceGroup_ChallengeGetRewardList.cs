/*
 * Fills a scrolling list with one entry per storey reward held in
 * DanceGroupChallengeData.m_ListRewardStorey, reusing pooled item objects from a
 * DragpanelItemCache. InitGetRewardList first resets the pool. If there are rewards, it fills
 * entries and enables the claim-all button; if there are none, it shows the tips label and
 * disables the button.
 */
using UnityEngine;
using LoveDance.Client.Logic.DanceGroupChallenge;
using LoveDance.Client.Network.DanceGroupChallenge;

///////////////////////////////////////////////////////////////////////////////
//舞团挑战领取奖励List
///////////////////////////////////////////////////////////////////////////////
public class DanceGroup_ChallengeGetRewardList : MonoBehaviour
{
    [SerializeField] private DanceGroup_ChallengeGetReward m_Control;
    [SerializeField] private UIDraggablePanel m_DragPanel;
    [SerializeField] private UISimpleGrid m_SimpleGrid;
    [SerializeField] private GameObject m_GoGetRewardPrefab;
    [SerializeField] private UILabel m_LabelTips;
    [SerializeField] private UIImageButton m_BtnGetAllReward;

    [SerializeField] private Vector3 m_VecShifting = Vector3.zero;          //Item偏移量

    /// <summary>
    /// Created on the first InitGetRewardList call, so HideAllItems does nothing before then.
    /// </summary>
    private DragpanelItemCache<DanceGroup_ChallengeGetRewardItem> m_ItemCache;
    
    public void InitGetRewardList()
    {
        if(m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<DanceGroup_ChallengeGetRewardItem>(m_GoGetRewardPrefab, m_SimpleGrid, m_VecShifting);
        }
        // Resetting the pool before refilling means each call rebuilds the list from the current
        // reward data.
        HideAllItems();

        if (DanceGroupChallengeData.m_ListRewardStorey.Count > 0)
        { 
            //设置label Tips
            m_LabelTips.gameObject.SetActive(false);
            m_BtnGetAllReward.isEnabled = true; 

            StoreyReward tempRewawrd = null;
            for (int i = 0; i < DanceGroupChallengeData.m_ListRewardStorey.Count; i++)
            {
                DanceGroup_ChallengeGetRewardItem item = m_ItemCache.OccupyItem();
                // A null from OccupyItem skips only that reward; the remaining rewards are still
                // placed.
                if (item != null)
                {
                    tempRewawrd = DanceGroupChallengeData.m_ListRewardStorey[i];
                    // Every entry is handed m_Control together with its reward.
                    item.SetGetRewardItem(tempRewawrd, m_Control);
                }
            }
        }
        else
        { 
            //设置label Tips
            m_LabelTips.gameObject.SetActive(true);
            m_BtnGetAllReward.isEnabled = false; 
        }

        // Runs after both branches, so the panel returns to its start whether or not entries were
        // added.
        m_DragPanel.ResetPosition();
    }

    //隐藏所有未占用的Item
    public void HideAllItems()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
}
