/*
 * Shows the UC VIP reward list and reacts to the server's reward-claim replies. Each time the
 * window opens, InitUI rebuilds one reward row for each entry of the UCVIPData cache and shows the
 * player's current level. Two network handlers, registered once in Start, handle the replies. On
 * success, the handler finds the matching visible row and refreshes its status from UCVIPData. On
 * failure, the handler shows the error tip, and one error key leads on to the first-recharge
 * window.
 */
using System;
using UnityEngine;
using LoveDance.Client.Network;    
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Network.VIP;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Common;

public class UI_UCVIPControl:UIWnd
{

    [SerializeField]
    private UISimpleGrid mGrid;
    [SerializeField]
    GameObject UCVIP_Item;
    [SerializeField]
    private UILabel mcurrentLevel;

    /// <summary>
    /// Row pool, created on the first InitUI and reused on later showings. HideAll resets it before
    /// each rebuild, so rows never pile up.
    /// </summary>
    DragpanelItemCache<UCVIPRewardItem> m_ItemCache = null;



    // Use this for initialization
    void Start()
    {

        // Registered once in Start rather than on each show. The success handler reads
        // m_ItemCache, which exists only after the window has been shown once.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GainUCVIPRewardSuc, OnGetUCVIPExpRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GainUCVIPRewardFail, OnGetUCVIPExpRewardFail);
    }


    public override void OnShowWnd(WndData wndData)
    {          
        
        InitUI();

        // The level number becomes label text by concatenating it with string.Empty.
        mcurrentLevel.text = UCVIPData.getInstance().UCVIPLevel + string.Empty;
        base.OnShowWnd(wndData);
    }



    void HideAll()
    {
        if(m_ItemCache!=null)
        {
            m_ItemCache.ResetCache();
        }
    }

    void InitUI()
    {
        // Built lazily because the prefab and grid come from serialized fields.
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<UCVIPRewardItem>(UCVIP_Item, mGrid);

        }
        // Releases the previous showing's rows first, so reopening does not duplicate them.
        HideAll();
        var map = UCVIPData.getInstance().UCVIPCacheDic;
        // One row per key, in dictionary enumeration order. A key whose value is null is logged
        // and gets no row.
        foreach(var key in map.Keys)
        {
            var info = map[key];
            if (info!=null)
            {
                var cell = m_ItemCache.OccupyItem();
                cell.gameObject.SetActive(true);
                if (cell != null)
                {
                    cell.InitUI(info.mLevel,info.mStatus);                    
                }
            }
            else
            {
                Debug.LogError("cant find UCVIPInfo,level = " + key);
            }
        }
    }

    void OnGetUCVIPExpRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetUCVIPRewardSuc outMsg = (GameMsg_S2C_GetUCVIPRewardSuc)msg;

        // Linear scan over the pool. Only active rows count. The loop stops at the first row whose
        // level matches the message and whose info exists; if the info is missing, the scan
        // continues.
        int valueCount = m_ItemCache.ItemList.Count;
        for(int i=0;i< valueCount;i++)
        {
            UCVIPRewardItem item = m_ItemCache.ItemList[i];
            if(item!=null)
            {
                if(item.gameObject.activeSelf)
                {
                    if (outMsg.mLevel == item.Level)
                    {
                        // The status is read fresh from UCVIPData, not from the message, so the
                        // row shows whatever the data layer holds after the reward.
                        var info = UCVIPData.getInstance().GetUCVIPInfo(item.Level);
                        if (info != null)
                        {
                            item.RefreshItem(info.mStatus);
                            break;
                        }
                    }
                }
            }
            else
            {
                Debug.LogError("UI_UCVIPControl OnGetUCVIPExpRewardSuc failed.UCVIPRewardItem can not be null.");
            }
        }        
    }

    void OnGetUCVIPExpRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetUCVIPRewardFail outMsg = (GameMsg_S2C_GetUCVIPRewardFail)msg;
        // Only this error key gets an OK callback. Every other error shows its tip with no
        // follow-up action.
        if(outMsg.errorStr.Equals("Did_not_complete_the_first_recharge_can_not_receive_awards"))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(outMsg.errorStr), OnClickTipsOK);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(outMsg.errorStr),null);
        }
        
    }

    void OnClickTipsOK()
    {
        // The first-recharge window is shown before this window hides itself.
        UIMgr.ShowUISync(UIFlag.UI_FirstRecharge, null);
        UIMgr.HideUI(UIID);
    }

    void OnClickClose()
    {
        UIMgr.HideUI(UIID);
    }
}
