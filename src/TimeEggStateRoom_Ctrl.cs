/*
 * Shows the lobby time egg state for a single egg: no egg, egg being created with a countdown, or
 * egg ready to open. Init chooses the panel from eggInfo and m_EndTime, chooses a relation text by
 * whether the egg's couple role id matches the player's couple, and subscribes RefreshTime to the
 * egg's OnFinish. RefreshTime rewrites the countdown while time is positive and, at zero or below,
 * unsubscribes and re-runs Init to choose the panel again.
 */
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.TimeEgg;
using UnityEngine;

/// <summary>
/// 大厅时间蛋状态控制
/// </summary>
public class TimeEggStateRoom_Ctrl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_NoneEgg;
    [SerializeField]
    private GameObject m_CreateingEgg;
    [SerializeField]
    private GameObject m_OpenEgg;
    [SerializeField]
    private UILabel m_LabelRefreshTime;

    private TimeEggInfo m_EggInfo;
    private string m_Relaction = string.Empty;

    public void Init(TimeEggInfo eggInfo)
    {
        m_EggInfo = eggInfo;
        if (m_EggInfo != null)
        {
            if (CoupleData.m_MyCoupleInfo != null
                && CoupleData.m_MyCoupleInfo.m_CoupleRoleId == m_EggInfo.m_CoupleRoleID)
            {
                m_Relaction = SystemTips.GetTipsContent("TimeEgg_Love");
            }
            else
            {
                m_Relaction = SystemTips.GetTipsContent("TimeEgg_Friend");
            }
            // A positive m_EndTime counts as an egg still being created. The value is passed
            // straight to RefreshTime as the time to format.
            if (m_EggInfo.m_EndTime > 0)
            {
                m_NoneEgg.SetActive(false);
                m_CreateingEgg.SetActive(true);
                m_OpenEgg.SetActive(false);
                RefreshTime(m_EggInfo.m_EndTime);
            }
            else
            {
                m_NoneEgg.SetActive(false);
                m_CreateingEgg.SetActive(false);
                m_OpenEgg.SetActive(true);
            }
        }
        else
        {
            m_NoneEgg.SetActive(true);
            m_CreateingEgg.SetActive(false);
            m_OpenEgg.SetActive(false);
        }

        AddEvent();
    }

    private void OnDisable()
    {
        // Unsubscribes before dropping the egg so it no longer calls back into this cell.
        RemoveEvent();
        m_EggInfo = null;
    }

    private void AddEvent()
    {
        if (m_EggInfo != null)
        {
            m_EggInfo.OnFinish += RefreshTime;
        }
    }

    private void RemoveEvent()
    {
        if (m_EggInfo != null)
        {
            m_EggInfo.OnFinish -= RefreshTime;
        }
    }

    private void RefreshTime(float time)
    {
        if (time > 0f)
        {
            m_LabelRefreshTime.text = SystemTips.GetTipsContent("TimeEgg_WaitOpenEggTips", new string[] { string.Empty, GetCdTime(time), m_Relaction });
        }
        else
        {
            // Removes the handler first, because Init adds it again, which keeps a single
            // subscription.
            RemoveEvent();
            Init(m_EggInfo);
        }
    }

    private string GetCdTime(float times)
    {
        string cd = string.Empty;
        if (times > 0)
        {
            // For example, 3725 gives 1 hour, 2 minutes and 5 seconds, shown as "01:02:05", while
            // 125 gives "02:05". Zero or negative input returns an empty string.
            int hours = (int)(times / 3600f);
            int minites = (int)(times % 3600f) / 60;
            int seconds = (int)(times) % 60;
            if (hours > 0)
            {
                cd = hours.ToString("D2") + ":" + minites.ToString("D2") + ":" + seconds.ToString("D2");
            }
            else
            {
                cd = minites.ToString("D2") + ":" + seconds.ToString("D2");
            }
        }
        return cd;
    }
}
