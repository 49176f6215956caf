/*
 * Fills the result screen's stat columns: the local player's counts and the counts of the player
 * being compared. SetStaticLabel sets the caption of the last stat from the song mode, and it
 * shows or hides the comparison side depending on whether the local player is a dancer. The two
 * Set...Detail methods write Perfect, Cool, Good, Bad and Miss, and then either the Special count
 * or the heart-beat team score.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Room;
using LoveDance.Client.Data.Tips;

public class MatchResultUI_Detail : MonoBehaviour
{
    [SerializeField]
    private GameObject m_VsObject;
    [SerializeField]
    private GameObject m_VsPointGroup;
    /// <summary>
    /// 静态标签
    /// </summary>
    [SerializeField]
    private UILabel m_Static;
    [SerializeField]
    private UILabel m_LabelStatic;
    
    /// <summary>
    /// 我的分数统计
    /// </summary>
    [SerializeField]
    private UILabel m_MyPerfect;
    [SerializeField]
    private UILabel m_MyGreat;
    [SerializeField]
    private UILabel m_MyGood;
    [SerializeField]
    private UILabel m_MyBad;
    [SerializeField]
    private UILabel m_MyMiss;
    [SerializeField]
    private UILabel m_MyCombo;

    /// <summary>
    /// 排名玩家信息
    /// </summary>
    [SerializeField]
    private UILabel m_VsPlayerRank;
    /// <summary>
    /// 对位-连击分数统计
    /// </summary>
    [SerializeField]
    private UILabel m_VsPerfect;
    [SerializeField]
    private UILabel m_VsGreat;
    [SerializeField]
    private UILabel m_VsGood;
    [SerializeField]
    private UILabel m_VsBad;
    [SerializeField]
    private UILabel m_VsMiss;
    [SerializeField]
    private UILabel m_VsCombo;

    public void SetStaticLabel(SongMode mode)
    {
        m_MyCombo.gameObject.SetActive(true);
        m_VsCombo.gameObject.SetActive(true);
        string str = string.Empty;
        // Any song mode not listed here leaves both captions empty.
        if (mode == SongMode.Taiko || mode == SongMode.Osu || mode == SongMode.Rhythm || mode == SongMode.Rainbow || mode == SongMode.SuperOsu)
        {
            str = "Combo";
        }
        else if (mode == SongMode.Tradition || mode == SongMode.Audition)
        {
            str = SystemTips.GetTipsContent("Score_SeriesPerfect");
        }
        else if (mode == SongMode.HeartBeat)
        {
            str = SystemTips.GetTipsContent("HeartBeat_HBPoint");
        }
        m_Static.text = str;
        m_LabelStatic.text = str;

        
        if (RoomData.Me != null && RoomData.Me.RoleType == RoleRoomType.Dancer)
        {
            m_VsObject.SetActive(true);
            // A non-dancer has no comparison column, so that group is hidden and the points group
            // moves 100 units left to fill the space.
            m_VsPointGroup.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        else
        {
            m_VsObject.SetActive(false);
            m_VsPointGroup.transform.localPosition = new Vector3(-100f, 0f, 0f);
        }
    }

    public void SetMyselfDetail(RoomMark markInfo)
    {
        m_MyPerfect.text = markInfo.Perfect.ToString();
        // The Great label shows the Cool count.
        m_MyGreat.text = markInfo.Cool.ToString();
        m_MyGood.text = markInfo.Good.ToString();
        m_MyBad.text = markInfo.Bad.ToString();
        m_MyMiss.text = markInfo.Miss.ToString();
        if (RoomData.PlaySongMode != SongMode.HeartBeat)
        {
            m_MyCombo.text = markInfo.Special.ToString();
        }
        else
        {
            // In HeartBeat mode the last value is the local player's side score, so teammates show
            // the same number. If no score is found, the label keeps its previous text.
            HeartBeatMarkInfo heartbeatInfo = RoomData.GetHeartBeatMark((byte)RoomData.Me.HBTeam);
            if (heartbeatInfo != null)
            {
                m_MyCombo.text = heartbeatInfo.m_HeartBeatMark.ToString();
            }
        }
    }

    public void SetVsOtherDetail(RoomMark markInfo,RoomPlayer playerInfo)
    {
        // Shown as "No." plus the place, so place 2 reads "No.2".
        m_VsPlayerRank.text = "No." + markInfo.Place.ToString();
        m_VsPerfect.text = markInfo.Perfect.ToString();
        m_VsGreat.text = markInfo.Cool.ToString();
        m_VsGood.text = markInfo.Good.ToString();
        m_VsBad.text = markInfo.Bad.ToString();
        m_VsMiss.text = markInfo.Miss.ToString();
        if (RoomData.PlaySongMode != SongMode.HeartBeat)
        {
            m_VsCombo.text = markInfo.Special.ToString();
        }
        else
        {
            // Uses the compared player's heart-beat side rather than their own RoomMark.
            HeartBeatMarkInfo heartbeatInfo = RoomData.GetHeartBeatMark((byte)playerInfo.HBTeam);
            if (heartbeatInfo != null)
            {
                m_VsCombo.text = heartbeatInfo.m_HeartBeatMark.ToString();
            }
        }
    }
}
