/*
 * Lets the player review and change their birthday, and with it the constellation icon. On show,
 * the stored birthday is split into year, month and day. These are kept in m_year, m_month and
 * m_day as the baseline, and the labels start from the same values. The parameterless
 * OnChangeConstellation hands three callbacks to PCommonLogic.ChangeBirthdaySet; they write the
 * picked day, month and year into the labels, and the year callback recomputes the icon.
 * OnSecondChangeConstellation compares the labels to the baseline and, after a yes/no
 * confirmation, sends the new date; the server reply comes through the handler registered in
 * Start.
 */
using UnityEngine;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;

public class ChangeConstellationControl : UIWnd
{
    [SerializeField]
    private UILabel m_LabelYear;
    [SerializeField]
    private UILabel m_LabelMonth;
    [SerializeField]
    private UILabel m_LabelDay;
    [SerializeField]
    private UISprite m_IconCons;

    private string m_year = string.Empty;
    private string m_month = string.Empty;
    private string m_day = string.Empty;

    public override void OnShowWnd(WndData wndData)
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            // The sprite index is the constellation value plus 2, the same offset SetConstellation
            // adds to its loop index, so both paths name sprites from the same set.
            m_IconCons.spriteName = "xingzuo_" + (mainPlayer.RoleAttr.Constellation + 2);
            // Birthday is read as fixed-width digits: characters 0-3 are the year, 4-5 the month
            // and 6-7 the day, e.g. "19950312" gives "1995", "03", "12". A shorter string falls
            // back to 1990-1-1, as does a missing main player.
            if (mainPlayer.RoleAttr.Birthday.Length >= 8)
            {
                m_year = mainPlayer.RoleAttr.Birthday.Substring(0, 4);
                m_month = mainPlayer.RoleAttr.Birthday.Substring(4, 2);
                m_day = mainPlayer.RoleAttr.Birthday.Substring(6, 2);
            }
            else
            {
                m_year = 1990.ToString();
                m_month = 1.ToString();
                m_day = 1.ToString();
            }
        }else
        {
            m_year = 1990.ToString();
            m_month = 1.ToString();
            m_day = 1.ToString();
        }

        // The labels start equal to the baseline fields, so OnSecondChangeConstellation sees no
        // change until a callback rewrites a label.
        m_LabelYear.text = m_year;
        m_LabelMonth.text = m_month;
        m_LabelDay.text = m_day;

        base.OnShowWnd(wndData);
    }
    /**********************************************************************/
    void Start()
    {
        // The method group resolves to the OnChangeConstellation overload that takes GameMsgBase,
        // the server reply handler, not the parameterless one.
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ChangeConstellationRes, OnChangeConstellation);
    }

    void OnCancelChangeConstellation()
    {
        UIMgr.HideUI(UIID);
    }

    void OnChangeConstellation()
    {
        // Only passes the three label-writing callbacks; when and in what order they run is
        // decided by ChangeBirthdaySet.
        PCommonLogic.ChangeBirthdaySet(GetAndroidMsgDay, GetAndroidMsgMonth, GetAndroidMsgYear);
    }

    void GetAndroidMsgDay(string str)
    {
        // Day and month are rewritten as two digits, e.g. "7" becomes "07"; a non-numeric string
        // makes Convert.ToInt32 throw FormatException.
        m_LabelDay.text = System.Convert.ToInt32(str).ToString("D2");
    }

    void GetAndroidMsgMonth(string str)
    {
        m_LabelMonth.text = System.Convert.ToInt32(str).ToString("D2");
    }

    void GetAndroidMsgYear(string str)
    {
        m_LabelYear.text = str;
        // The icon is recomputed only here, from whatever the month and day labels hold at the
        // moment the year arrives.
        SetConstellation();
    }

    private void SetConstellation()
    {
        int month = System.Convert.ToInt32(m_LabelMonth.text);
        int day = System.Convert.ToInt32(m_LabelDay.text);
        float fun = 0;
        //特殊处理，把一月的星座坐标变成{13.20,13.20}
        if (month == 1 && day < 20)
        {
            fun = float.Parse(string.Format("13.{0:D2}", day));
        }
        else
        {
            // Other dates pack as month.dd, e.g. March 5 becomes "3.05", then 3.05; the two-digit
            // day keeps 3.05 below the boundary 3.21.
            fun = float.Parse(string.Format("{0}.{1:D2}", month, day));
        }
        // Each entry is the first day of a range in the same month.dd form; the final 13.20 closes
        // the range that starts at 12.22, which is why January 1-19 is moved to 13.xx.
        float[] DateLine = new float[] { 1.20f, 2.19f, 3.21f, 4.20f, 5.21f, 6.22f, 7.23f, 8.23f, 9.23f, 10.24f, 11.23f, 12.22f, 13.20f };
        // A date in [DateLine[i], DateLine[i+1]) gets sprite i+2. March 5 (3.05) lies in [2.19,
        // 3.21), so i = 1 and the sprite is xingzuo_3. January 10 (13.10) lies in [12.22, 13.20),
        // so i = 11 and the sprite is xingzuo_13.
        for (int i = 0; i < DateLine.Length - 1; ++i)
        {
            if (fun >= DateLine[i] && fun < DateLine[i + 1])
            {
                m_IconCons.spriteName = "xingzuo_" + (i+2);
            }
        }
    }

    void OnSecondChangeConstellation()
    {
        // Plain string comparison against the baseline: any difference in year, month or day asks
        // for confirmation; otherwise the window just closes.
        if (!m_LabelYear.text.Equals(m_year) || !m_LabelMonth.text.Equals(m_month) || !m_LabelDay.text.Equals(m_day))
        {
            // The tip arguments are an empty first entry followed by year, month and day.
            string strTips = SystemTips.GetTipsContent("ChangeConstellation_SureChange", new string[] { string.Empty, m_LabelYear.text, m_LabelMonth.text, m_LabelDay.text });
            TipsBoxMgr.ShowYesNoTipsBox(strTips, OnSecondConstellation, null);
        }
        else
        {
            UIMgr.HideUI(UIID);
        }
    }

    void OnSecondConstellation()
    {
        // Sends the current label values, not the baseline fields.
        RequestChangeName(m_LabelYear.text, m_LabelMonth.text, m_LabelDay.text);
    }
    
    void RequestChangeName(string year, string month, string day)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_ChangeConstellation()
            {
                m_szYear = year,
                m_szMonth = month,
                m_szDay = day
            });
    }
    void OnChangeConstellation(GameMsgBase msg)
    {
        // Direct cast, so a message of another type here throws InvalidCastException.
        GameMsg_S2C_ChangeConstellationRes netMsg = (GameMsg_S2C_ChangeConstellationRes)msg;

        string result = string.Empty;
        // Only success closes the window; for the other results the OK box is shown and the window
        // stays open for another attempt.
        if (netMsg.m_nRes == (byte)ENChangeConstellationResult.EN_CHANGE_CONSTELLATION_SUCCESS)
        {
            result = SystemTips.GetTipsContent("ChangeConstellation_Suc");
            TipsBoxMgr.ShowOKTipsBox(result, null);
            UIMgr.HideUI(UIID);
        }
        else
        {
            if (netMsg.m_nRes == (byte)ENChangeConstellationResult.EN_CHANGE_CONSTELLATION_INVALID)
            {
                result = SystemTips.GetTipsContent("ChangeConstellation_Invalid");
            }
            else if (netMsg.m_nRes == (byte)ENChangeConstellationResult.EN_CHANGE_CONSTELLATION_SAME)
            {
                result = SystemTips.GetTipsContent("ChangeConstellation_Same");
            }
            else if(netMsg.m_nRes == (byte)ENChangeConstellationResult.EN_CHANGE_CONSTELLATION_FAIL)
            {
                result = SystemTips.GetTipsContent("ChangeConstellation_Fail");
            }
            TipsBoxMgr.ShowOKTipsBox(result, null);
        }
    }
}
