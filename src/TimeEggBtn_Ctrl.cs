/*
 * Drives a button that shows a time egg's countdown and starts or stops a swing animation. Init
 * picks the egg, by the current scene ID for the Scene location or the first listed egg for World,
 * and passes it to InitEggInfo. InitEggInfo rewrites the label, sets the animation state and
 * subscribes RefreshTime to the egg's OnFinish event. While a positive time arrives, RefreshTime
 * writes a formatted countdown. Otherwise it re-runs InitEggInfo, which decides from m_EndTime
 * again. The subscription follows the object's enable state and is dropped before each change of
 * egg.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Loader;
using LoveDance.Client.Network.TimeEgg;
using LoveDance.Client.Logic.TimeEgg;

public class TimeEggBtn_Ctrl : MonoBehaviour 
{
    [SerializeField]
    TimeEggData.TimeEggLocation m_UIType;

    [SerializeField]
    UILabel m_LabelTime;

    [SerializeField]
    SwingAnimation_Control m_TimeEggAnimation;

    TimeEggInfo m_EggInfo;
    bool m_HasTimeEggOpened;

    public void Init()
    {
        // Unsubscribes from the previously held egg so its OnFinish no longer reaches this button
        // once the egg is replaced.
        RemoveEvent();
        m_EggInfo = null;
        if(m_UIType == TimeEggData.TimeEggLocation.Scene)
        {
            m_EggInfo = TimeEggData.GetTimeEggByID(AmusementData.m_SceneId);
        }
        else if(m_UIType == TimeEggData.TimeEggLocation.World)
        {
            System.Collections.Generic.List<TimeEggInfo> list = TimeEggData.GetTimeEggList();
            if (list.Count > 0)
            {
                m_EggInfo = list[0];
            }
        }
        InitEggInfo(m_EggInfo);
    }

    public void InitEggInfo(TimeEggInfo eggInfo)
    {
        RemoveEvent();
        m_EggInfo = eggInfo;

        // Defaults to the stopped animation; only an egg whose end time is not positive switches
        // it to swinging, and having no egg keeps it stopped.
        m_HasTimeEggOpened = true;

        if (m_EggInfo != null)
        {
            if (m_EggInfo.m_EndTime > 0)
            {
                RefreshTime(m_EggInfo.m_EndTime);
            }
            else
            {
                m_LabelTime.text = SystemTips.GetTipsContent("TimeEgg_OpenEgg");
                // DONT_REQUIRE_LISTENER lets the time-over broadcast go out even when nothing is
                // subscribed.
                Messenger.Broadcast("TIMEEGG_TIMEOVER", MessengerMode.DONT_REQUIRE_LISTENER);
                m_HasTimeEggOpened = false;
            }
        }
        else
        {
            m_LabelTime.text = SystemTips.GetTipsContent("TimeEgg_NoEgg");
        }

        ChangeTimeEggAni();

        AddEvent();
    }

    public void ChangeTimeEggAni()
    {
        if (m_HasTimeEggOpened)
        {
            m_TimeEggAnimation.StopSwingAni();
        }
        else
        {
            m_TimeEggAnimation.PlaySwingAni();
        }
    }

    void OnClickBtnTimeEgg()
    {
        // On the New package type the button asks whether to download the full package instead of
        // opening the egg state window.
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownWholeTips", new string[] { string.Empty, GlobalValue.PackageSize }),
                GlobalFunc.ShowDownloadPackage, null);
        }
        else
        {
            UIMgr.ShowUISync(UIFlag.UI_TimeEggState, m_UIType);
        }
    }

    void RefreshTime(float time)
    {
        if (time > 0)
        {
            m_LabelTime.text = GetCdTime(time);
        }
        else
        {
            // Unsubscribes before re-running InitEggInfo, which subscribes again at its end, so
            // only one handler remains attached.
            RemoveEvent();
            InitEggInfo(m_EggInfo);
        }
    }

    /// <summary>
    /// Fractions are dropped by the int cast. For example, 3725 gives hour 1, minute 2 and second
    /// 5, so "01:02:05". 125 gives "02:05" because the hour part is left out when it is zero. Zero
    /// or negative input returns an empty string.
    /// </summary>
    string GetCdTime(float times)
    {
        string str = string.Empty;

        if (times > 0)
        {
            // 时
            int hour = ((int)times) / (60 * 60);

            // 分
            int minute = (((int)times) % (60 * 60)) / 60;
            
            // 秒
            int second = (((int)times) % (60 * 60)) % 60;

            if (hour > 0)
            {
                str = hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2");
            }
            else
            {
                str = minute.ToString("D2") + ":" + second.ToString("D2");
            }
        }

        return str;
    }

    void OnDestroy()
    {
        RemoveEvent();
        m_EggInfo = null;
    }

    void OnEnable()
    {
        AddEvent();
    }

    void OnDisable()
    {
        RemoveEvent();
    }

    void AddEvent()
    {
        if (m_EggInfo != null)
        {
            // Removing before adding keeps exactly one subscription even when both OnEnable and
            // InitEggInfo call AddEvent.
            m_EggInfo.OnFinish -= RefreshTime;
            m_EggInfo.OnFinish += RefreshTime;
        }
    }

    void RemoveEvent()
    {
        if (m_EggInfo != null)
        {
            m_EggInfo.OnFinish -= RefreshTime;
        }
    }
}
