using System.Collections.Generic;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Medal;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Medal;
using UnityEngine;

/// <summary>
/// The medal window (UIFlag.UI_Medal, from the personal board): the medals of the library with what the
/// player has of each (worn, owned, completed, not owned). An owned medal is worn by a tap, a completed one
/// taken; the descriptions not known yet are asked for first.
/// </summary>
public class MedalUI_Control : UIWnd
{
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private GameObject m_ItemPrefab;

    private readonly List<MedalUI_Item> m_Items = new List<MedalUI_Item>();

    public override void OnAwake()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnMedalChanged);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_Medal_ActivityInfo, OnMedalChanged);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCompleteMedal, OnMedalChanged);
    }

    public override void OnShowWnd(WndData wndData)
    {
        List<int> emptyIds = MedalData.CheckEmptyIDs(MedalData.GetLibraryKeys());
        if (emptyIds.Count > 0)
        {
            GameMsg_C2S_GetMedalInfo msg = new GameMsg_C2S_GetMedalInfo();
            msg.m_ListIDs = emptyIds;
            NetworkMgr.SendMsg(msg);
        }
        RefreshList();
        base.OnShowWnd(wndData);
    }

    private void OnMedalChanged(GameMsgBase msg)
    {
        RefreshList();
    }

    /// <summary>
    /// One item per known medal of the library, in its order.
    /// </summary>
    private void RefreshList()
    {
        int count = 0;
        foreach (int medalId in MedalData.GetLibraryKeys())
        {
            MedalInfo info = MedalData.GetMedalInfo(medalId);
            if (info == null)
            {
                continue;
            }
            if (count == m_Items.Count)
            {
                GameObject go = (GameObject)Instantiate(m_ItemPrefab);
                go.SetActive(true);
                m_Grid.AddItemToGrid(go);
                m_Items.Add(go.GetComponent<MedalUI_Item>());
            }
            m_Items[count].Init(this, info, State(info));
            ++count;
        }
        for (int i = count; i < m_Items.Count; ++i)
        {
            Destroy(m_Items[i].gameObject);
        }
        m_Items.RemoveRange(count, m_Items.Count - count);
    }

    private static string State(MedalInfo info)
    {
        if (MedalData.GetEquipMedal(info.m_nType) == info.m_nMedalId)
        {
            return SystemTips.GetTipsContent("Medal_StateWorn");
        }
        if (info.m_bHasGet)
        {
            return SystemTips.GetTipsContent("Medal_StateOwned");
        }
        if (MedalData.IsCompleteMedal(info.m_nMedalId))
        {
            return SystemTips.GetTipsContent("Medal_StateComplete");
        }
        return SystemTips.GetTipsContent("Medal_StateNotOwned");
    }

    /// <summary>
    /// An owned medal not worn is worn, a completed one taken; one not owned only says so.
    /// </summary>
    public void OnClickMedal(MedalInfo info)
    {
        if (info.m_bHasGet)
        {
            if (MedalData.GetEquipMedal(info.m_nType) != info.m_nMedalId)
            {
                GameMsg_C2S_Medal_Exchange msg = new GameMsg_C2S_Medal_Exchange();
                msg.m_nMedalID = info.m_nMedalId;
                NetworkMgr.SendMsg(msg);
            }
        }
        else if (MedalData.IsCompleteMedal(info.m_nMedalId))
        {
            GameMsg_C2S_Medal_GetConditionReward msg = new GameMsg_C2S_Medal_GetConditionReward();
            msg.m_nMedalID = info.m_nMedalId;
            NetworkMgr.SendMsg(msg);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Medal_NotOwned"));
        }
    }

    private void OnClickClose()
    {
        UIMgr.HideUI(UIID);
    }
}
