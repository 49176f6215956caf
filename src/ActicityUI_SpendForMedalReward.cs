/*
 * Fills the medal-spend activity panel from the first reward tier in
 * AllActivityData.m_MedalSpendActivitiInfo: title, content, open/close dates, required amount,
 * claim button state and a grid of medal cards. If MedalData.CheckEmptyIDs returns any of the
 * tier's medal IDs, those are requested from the server first. The MSG_S2C_GET_MEDALINFO handler
 * registered in Start runs InitMedalPackage again, which re-checks and then builds the cards.
 * Cards come from a reusable pool walked by a cursor: GetEmptyItemNode hands out or instantiates
 * the next one, and FreeEmptyItemNode hides the surplus and resets the cursor. The claim button
 * passes the tier's level to m_Control.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.Medal;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.Medal;
using LoveDance.Client.Network;

public class ActicityUI_SpendForMedalReward : NetMonoBehaviour
{
    [SerializeField]
    ActivityCenterUI_Control m_Control;
    [SerializeField]
    UILabel m_ActiveTitle;
    [SerializeField]
    UILabel m_ActiveContent;
    [SerializeField]
    UILabel m_ActiveTime;
    [SerializeField]
    UILabel m_txtCurValue;
    [SerializeField]
    UIImageButton m_btnGet;
    [SerializeField]
    UISimpleGrid m_Grid;
    [SerializeField]
    MedalUI_MedalInfoCardEquipItem m_preItem;
    /// <summary>
    /// Count of pooled cards handed out in the current build; it is also the index of the next card
    /// GetEmptyItemNode returns.
    /// </summary>
    int m_nUsePos = 0;
    /// <summary>
    /// Card pool kept across rebuilds; cards beyond the current count are hidden, not destroyed.
    /// </summary>
    List<MedalUI_MedalInfoCardEquipItem> m_ListItem = new List<MedalUI_MedalInfoCardEquipItem>();

    void Start()
    {
        // Every medal-info response rebuilds the panel, so a build that was waiting on missing
        // medal data resumes here.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnMsg_GetMedalInfo);
    }

    public int MaxPage
    {
        get
        {
            return AllActivityData.m_MedalSpendActivitiInfo.m_listReward.Count;
        }
    }

    public void OnMsg_GetMedalInfo(GameMsgBase msg)
    {
        InitMedalPackage();
    }

    public void InitMedalPackage()
    {
        m_ActiveTitle.text = AllActivityData.m_MedalSpendActivitiInfo.m_strTitle;
        m_ActiveContent.text = AllActivityData.m_MedalSpendActivitiInfo.m_strContent;
        // Open and close times are cast to int, converted with the 1970-based helper and formatted
        // as yyyy-MM-dd before being inserted into the tip text.
        m_ActiveTime.text = SystemTips.GetTipsContent("SpendReward_AcitveTime", 
            new string[]{ null, CommonFunc.GetDateTimeByInt32From1970((int)AllActivityData.m_MedalSpendActivitiInfo.m_nOpenTime).ToString("yyyy-MM-dd"),
            CommonFunc.GetDateTimeByInt32From1970((int)AllActivityData.m_MedalSpendActivitiInfo.m_nCloseTime).ToString("yyyy-MM-dd")});
        // With an empty reward list only the title, content and dates change; the value label,
        // button and cards keep whatever they showed before.
        if (AllActivityData.m_MedalSpendActivitiInfo.m_listReward.Count != 0)
        {
            CumulativeSpendForMedalRewardData mrd = AllActivityData.m_MedalSpendActivitiInfo.m_listReward[0];
            m_txtCurValue.text = SystemTips.GetTipsContent( "SpendReward_MySpendOnlyM", new string[]{null,mrd.m_nRequiredNum.ToString()});
            // The button is enabled only while the tier is unclaimed.
            m_btnGet.isEnabled = !mrd.m_bHasReceived;
            List<int> nEmptyList = MedalData.CheckEmptyIDs(mrd.m_listReward);
            // Cards are built only once no IDs are reported; otherwise the request below is sent,
            // and its response re-enters this method through OnMsg_GetMedalInfo.
            if (nEmptyList.Count == 0)
            {
                CreateRewardList(mrd);
            }
            else
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_GetMedalInfo() { m_ListIDs = new List<int>(nEmptyList) });
                MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GET_MEDALINFO);
            }
        }
    }

    void CreateRewardList(CumulativeSpendForMedalRewardData mrd)
    {
        m_nUsePos = 0;
        // One card per medal ID in the tier, taken from the pool in order.
        for (int i = 0; i < mrd.m_listReward.Count; i++)
        {
            MedalUI_MedalInfoCardEquipItem item = GetEmptyItemNode();
            if (item != null)
            {
                MedalInfo info = MedalData.GetMedalInfo(mrd.m_listReward[i]);
                if (item != null)
                {
                    item.InitEquipItem(info);
                }
            }
        }
        // Hides pool entries past the ones just used; e.g. a pool of 5 with 3 rewards frees and
        // hides entries 3 and 4.
        FreeEmptyItemNode(mrd.m_listReward.Count);
    }

    MedalUI_MedalInfoCardEquipItem GetEmptyItemNode()
    {
        MedalUI_MedalInfoCardEquipItem returnObj = null;
        // The pool is grown only when the cursor has reached its end.
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject newObj = (GameObject)GameObject.Instantiate(m_preItem.gameObject);
            if (newObj != null)
            {
                newObj.transform.localScale = Vector3.one;
                returnObj = newObj.GetComponent<MedalUI_MedalInfoCardEquipItem>();
                m_ListItem.Add(returnObj);
                // The grid owns the layout of new cards.
                m_Grid.AddItemToGrid(newObj);
            }
            else
            {
                Debug.LogError("ActicityUI_SpendForMedalReward GetEmptyItemNode, Instantiate return null object.");
            }
        }
        else
        {
            returnObj = m_ListItem[m_nUsePos];
        }
        if (returnObj != null)
        {
            returnObj.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("ActicityUI_SpendForMedalReward GetEmptyItemNode, returnObj can not be null.");
        }
        // The cursor advances even when no card was obtained.
        m_nUsePos++;
        return returnObj;
    }

    public void FreeEmptyItemNode(int nPos)
    {
        // The cursor is reset here as well, so the next build starts from the first pooled card.
        m_nUsePos = 0;
        // Nothing needs hiding when every pooled card is in use.
        if (nPos >= m_ListItem.Count)
        {
            return;
        }
        for (int i = nPos; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    void OnClickGetBtn()
    {
        // Claims the same first tier that InitMedalPackage displays, identified to the server by
        // its level.
        CumulativeSpendForMedalRewardData mrd = AllActivityData.m_MedalSpendActivitiInfo.m_listReward[0];
        m_Control.RequestGetSpendForMedalReward(mrd.m_nLevel);
    }
}
