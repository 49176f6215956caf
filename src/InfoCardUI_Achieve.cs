/*
 * Fills the achievement page of a player info card from a PlayerCardInfo. It sets a
 * completed/total label, a points label, the full achievement grid, and up to three
 * recent-achievement slots. All methods are coroutines that step nested enumerators by hand and
 * yield null once per inner step, so atlas loading inside each item is spread over frames.
 * InitInfo fills the grid first and the recent slots after it.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Common;
using System.Collections.Generic;

public class InfocardUI_Achieve : MonoBehaviour {

    [SerializeField]
    InfocardUI_Control m_Control;

    [SerializeField]
    InfocardUI_AchieveList m_AchieveList;//成就列表

    [SerializeField]
    UILabel m_CompleteCount;//已完成成就总数

    [SerializeField]
    UILabel m_CompletePoint;//已完成成就总积分

    [SerializeField]
    GameObject m_LastAchieve1;//最近解锁的成就1

    [SerializeField]
    GameObject m_LastAchieve2;//最近解锁的成就2

    [SerializeField]
    GameObject m_LastAchieve3;//最近解锁的成就3

    /// <summary>
    /// 初始化成就显示
    /// </summary>
    /// <param name="info"></param>
    public IEnumerator InitInfo(PlayerCardInfo info)
    {
        // With 12 unlocked achievements and AchieveInfoMgr.m_nCount of 80, the label reads
        // "12[FFFFFF]/80". The bracket code is NGUI colour markup that turns the slash and the
        // total white.
        m_CompleteCount.text = info.m_ListAch.Count.ToString()
            + "[FFFFFF]/"
            + AchieveInfoMgr.m_nCount.ToString();
        m_CompletePoint.text = info.m_nIntegral.ToString();
        IEnumerator itor = InitList(info.m_ListAch);
        // Values yielded by the inner enumerator are discarded; each of its steps costs this
        // coroutine one frame.
        while (itor.MoveNext())
            yield return null;
        itor = SetLastAchieve(info.m_ListAch);
        while (itor.MoveNext())
            yield return null;
    }

    private IEnumerator SetLastAchieve(List<uint> achList)
    {
        // All three slots are hidden first, so a player with fewer than three achievements shows
        // only as many slots as there are entries.
        m_LastAchieve1.SetActive(false);
        m_LastAchieve2.SetActive(false);
        m_LastAchieve3.SetActive(false);
        IEnumerator itor = null;
        // The loop visits the whole list but only indexes 0, 1 and 2 act, so the first three ids
        // of m_ListAch fill the slots in order.
        for (int i = 0; i < achList.Count; i++)
        {
            if (i == 0)
            {
                m_LastAchieve1.SetActive(true);
                InfocardUI_AchieveItem item = m_LastAchieve1.GetComponent<InfocardUI_AchieveItem>();
                // The uint id is cast to the item's ushort id type and shown as unlocked.
                itor = item.SetAchieveItemInfo((ushort)achList[i], true);
                while (itor.MoveNext())
                    yield return null;
            }
            if (i == 1)
            {
                m_LastAchieve2.SetActive(true);
                InfocardUI_AchieveItem item = m_LastAchieve2.GetComponent<InfocardUI_AchieveItem>();
                itor = item.SetAchieveItemInfo((ushort)achList[i], true);
                while (itor.MoveNext())
                    yield return null;
            }
            if (i == 2)
            {
                m_LastAchieve3.SetActive(true);
                InfocardUI_AchieveItem item = m_LastAchieve3.GetComponent<InfocardUI_AchieveItem>();
                itor = item.SetAchieveItemInfo((ushort)achList[i], true);
                while (itor.MoveNext())
                    yield return null;
            }
        }
    }

    /// <summary>
    /// 初始化成就列表
    /// </summary>
    /// <param name="achList"></param>
    private IEnumerator InitList(List<uint> achList)
    {
        List<ushort> achieveList = new List<ushort>();
        XQHashtable allAchieve = AchieveInfoMgr.GetAllAchieve();
        // Every achievement id in the static table is listed in the hashtable's key order; the
        // player's list only decides which ones show as unlocked.
        foreach (ushort id in allAchieve.Keys)
            achieveList.Add(id);
        IEnumerator itor = m_AchieveList.InitAchieveItemList(achieveList, achList);
        while(itor.MoveNext())
            yield return null;
    }

}
