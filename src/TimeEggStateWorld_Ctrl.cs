/*
 * Switches the card system's egg area between an empty placeholder and an egg list. Whether it
 * counts as empty is decided by TimeEggData's list count, but the list shown is filled from the
 * itemList argument.
 */
using LoveDance.Client.Logic.TimeEgg;
using LoveDance.Client.Network.TimeEgg;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 卡片系统左下时间蛋状态控制
/// </summary>
public class TimeEggStateWorld_Ctrl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_NoneEgg;
    [SerializeField]
    private TimeEggUI_EggList m_EggList;

    public void Init(List<TimeEggInfo> itemList)
    {
        if (TimeEggData.GetTimeEggList().Count == 0)
        {
            m_NoneEgg.SetActive(true);
            m_EggList.gameObject.SetActive(false);
        }
        else
        {
            m_NoneEgg.SetActive(false);
            m_EggList.gameObject.SetActive(true);
            m_EggList.InitEggList(itemList);
        }
    }

}
