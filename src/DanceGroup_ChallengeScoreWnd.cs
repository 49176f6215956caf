/*
 * Shows the result of one dance-group challenge stage, built from
 * DanceGroupChallengeData.m_ScoreInfo: the target text and bonus percent, the judgment counts, the
 * grade sprite and a target progress bar. When the window is shown, the group total is split into
 * the part earned before this player and the player's own part. Once m_bStartCount is set through
 * CountScore, Update moves the player's part into the group total in growing steps. Clicking the
 * block skips that animation. The close button skips it too, then asks the server to enter the
 * challenge again, and the reply picks which interface to open on the way back to the world.
 */
using UnityEngine;
using System.Collections;

using LoveDance.Client.Common;
using LoveDance.Client.Network;

using LoveDance.Client.Network.DanceGroupChallenge;
using LoveDance.Client.Logic.DanceGroupChallenge;
using LoveDance.Client.Data.Tips;

public class DanceGroup_ChallengeScoreWnd : UIWnd
{
    // UI 元素
    [SerializeField]
    private UILabel m_LabelTarget;
    [SerializeField]
    private UILabel m_LabelTargetScore;
    [SerializeField]
    private UILabel m_LabelPlayerScore;
    [SerializeField]
    private UILabel m_LabelAdditional;

    [SerializeField]
    private UILabel m_LabelPerfectCount;
    [SerializeField]
    private UILabel m_LabelCoolCount;
    [SerializeField]
    private UILabel m_LabelGoodCount;
    [SerializeField]
    private UILabel m_LabelBadCount;
    [SerializeField]
    private UILabel m_LabelMissCount;
    [SerializeField]
    private UILabel m_LabelSpecialCount;
    [SerializeField]
    private UILabel m_LabelScore;
    [SerializeField]
    private UILabel m_LabelSpecialName;

    [SerializeField]
    private UISprite m_SpriteTargetBar;
    [SerializeField]
    private float m_nTargetBarLength;
    [SerializeField]
    private UISprite m_SpriteGrade;

    [SerializeField]
    private PlayMakerFSM m_Fsm;

    // 数据
    private uint m_nCurScore = 0;
    private uint m_nTargetScore = 0;
    /// <summary>
    /// Starts as this player's contribution and counts down to zero while the score animation runs.
    /// </summary>
    private int m_nPlayerScore = 0;
    /// <summary>
    /// Group total without this player's contribution, shown against the target and growing toward
    /// m_nCurScore during the animation.
    /// </summary>
    private int m_nOrgScore = 0;
    /// <summary>
    /// Set by CountScore; Update does nothing until it is true, and reaching zero or OnClickBlock
    /// clears it.
    /// </summary>
    private bool m_bStartCount = false;
    private float m_nCountTime = 0f;
    /// <summary>
    /// Points moved per animation tick; it grows by one each tick, so the transfer speeds up.
    /// </summary>
    private int m_nTempValue = 1;
    /// <summary>
    /// Seconds between animation ticks; each tick shortens it by 0.01, but never below 0.01.
    /// </summary>
    private float m_nIntervalTime = 0.2f;

    // wnd 相关
    public override void OnShowWnd(WndData wndData)
    {
        // Every Show method below reads m_ScoreInfo, so nothing is drawn when it is missing; the
        // base call still runs either way.
        if(DanceGroupChallengeData.m_ScoreInfo != null)
        {
            // 总分
            m_nCurScore = DanceGroupChallengeData.m_ScoreInfo.m_nCurScore;
            // 目标
            m_nTargetScore = DanceGroupChallengeData.m_ScoreInfo.m_nTargetScore;
            // 玩家得分
            m_nPlayerScore = (int)DanceGroupChallengeData.m_ScoreInfo.m_nMyTargetScore;

            // For example, a total of 500 with a player score of 120 gives 380 before the player.
            // The result is clamped to 0 when the player's score is larger than the total.
            m_nOrgScore = (int)m_nCurScore - m_nPlayerScore;
            if( m_nOrgScore < 0 )
            {
                m_nOrgScore = 0;
            }

            ShowTarget();
            ShowScore();
            ShowDetial();
            // ShowGrade runs last because it sends the FSM event that begins the count, after
            // every label has been filled.
            ShowGrade();
        }
        else
        {
            Debug.LogError("Challenge Stage End Info not Exist !");
        }

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    // MonBehaviour 相关
    private void Start()
    {
        // Registers the reply handler for the enter-challenge request sent by OnClickCloseBtn.
        NetObserver.AddNetMsgProcessor((uint)GameMsgType.MSG_S2C_RequestEnterChallengeRes, OnGetEnterChallengeRes);
    }

    /// <summary>
    /// Example with a player score of 10: ticks of 1, 2, 3 and 4 leave 9, 7, 4 and then 0, which
    /// ends the count. The waits between ticks are 0.2, 0.19, 0.18 and 0.17 seconds. Leftover time
    /// carries over because only the interval is subtracted.
    /// </summary>
    private void Update()
    {
        if ( m_bStartCount == true )
        {
            m_nCountTime += Time.deltaTime;
            if( m_nCountTime > m_nIntervalTime )
            {
                m_nCountTime -= m_nIntervalTime;
                m_nIntervalTime -= 0.01f;
                if( m_nIntervalTime < 0.01f )
                {
                    m_nIntervalTime = 0.01f;
                }

                m_nPlayerScore -= m_nTempValue;
                m_nOrgScore += m_nTempValue;

                m_nTempValue++;
                // An overshoot past zero is not trusted; the end state is rebuilt from
                // m_nCurScore, so the displayed total always ends exactly at the real total.
                if( m_nPlayerScore <= 0 )
                {
                    m_bStartCount = false;
                    m_nPlayerScore = 0;
                    m_nOrgScore = (int)m_nCurScore;
                }
                ShowScore();
            }
        }
    }

    // UI
    // 设置目标
    private void ShowTarget()
    {
        // Only the Score and Perfect target types produce target text; any other type leaves the
        // label empty.
        if(DanceGroupChallengeData.m_ScoreInfo != null)
        {
            string tempTargetContent = string.Empty;
            if(DanceGroupChallengeData.m_ScoreInfo.m_nTargetType == (int)SubTargetType.SubTargetType_Score )
            {
                tempTargetContent = SystemTips.GetTipsContent("Challenge_TotalScore",new string[] { string.Empty,DanceGroupChallengeData.m_ScoreInfo.m_nTargetScore.ToString()});
            }
            else if( DanceGroupChallengeData.m_ScoreInfo.m_nTargetType == (int)SubTargetType.SubTargetType_Perfect)
            {
                tempTargetContent = SystemTips.GetTipsContent("Challenge_PerfectCount",new string[] { string.Empty,DanceGroupChallengeData.m_ScoreInfo.m_nTargetScore.ToString()});
            }

            m_LabelTarget.text = tempTargetContent;
            // The bonus appears as a percentage, for example "+15%".
            m_LabelAdditional.text = "+" + DanceGroupChallengeData.m_ScoreInfo.m_nAdditional.ToString() + "%";
        }
    }

    // 目标进度条显示
    private void ShowTargetBar(float curScore,float targetScore)
    {
        // The bar fills in proportion and is capped at full. For example, 380 of 1000 with a bar
        // length of 200 gives an x scale of 76. Height is fixed at 16. A zero or empty result
        // hides the bar.
        if( targetScore > 0 )
        {
            if( curScore >= targetScore )
            {
                curScore = targetScore;
            }

            float tempLength = ((float)curScore / (float)targetScore) * m_nTargetBarLength;

            if( tempLength > 0 )
            {
                m_SpriteTargetBar.gameObject.SetActive( true );
                m_SpriteTargetBar.transform.localScale = new Vector3(tempLength,16f,1f);
            }
            else
            {
                m_SpriteTargetBar.gameObject.SetActive( false );
            }
        }
        else
        {
            m_SpriteTargetBar.gameObject.SetActive( false );
            Debug.LogError("Target Score can not be 0 !");
        }
    }

    // 得分
    private void ShowScore()
    {
        // Called on every animation tick and when the animation is skipped. It dereferences
        // m_ScoreInfo without a check, so it must only run while that data exists.
        m_LabelTargetScore.text = m_nOrgScore.ToString() + "/" + m_nTargetScore.ToString();
        if (DanceGroupChallengeData.m_ScoreInfo.m_nTargetType == (int)SubTargetType.SubTargetType_Score )
        {
            m_LabelPlayerScore.text = m_nPlayerScore.ToString();
        }
        else if ( DanceGroupChallengeData.m_ScoreInfo.m_nTargetType == (int)SubTargetType.SubTargetType_Perfect )
        {
            // For a Perfect target the number is a count of perfects, so a suffix is added; for
            // any other target type the label keeps its previous text.
            m_LabelPlayerScore.text = m_nPlayerScore.ToString() + " x Perfect";

        }

        ShowTargetBar(m_nOrgScore,m_nTargetScore);
    }

    // 评分详情
    private void ShowDetial()
    {
        // The name of the special counter depends on the song mode: Combo for the listed note
        // modes, a tip text for Tradition and Audition, and empty otherwise.
        string tempSpecialName = string.Empty;
        if( RoomData.PlaySongMode == SongMode.Taiko ||
            RoomData.PlaySongMode == SongMode.Osu ||
            RoomData.PlaySongMode == SongMode.Rhythm ||
            RoomData.PlaySongMode == SongMode.Rainbow ||
            RoomData.PlaySongMode == SongMode.SuperOsu)
        {
            tempSpecialName = "Combo";
        }
        else if (RoomData.PlaySongMode == SongMode.Tradition ||
            RoomData.PlaySongMode == SongMode.Audition)
        {
            tempSpecialName = SystemTips.GetTipsContent("Score_SeriesPerfect");
        }

        m_LabelSpecialName.text = tempSpecialName;
        m_LabelPerfectCount.text = DanceGroupChallengeData.m_ScoreInfo.m_nPerfect.ToString();
        m_LabelCoolCount.text = DanceGroupChallengeData.m_ScoreInfo.m_nCool.ToString();
        m_LabelGoodCount.text = DanceGroupChallengeData.m_ScoreInfo.m_nGood.ToString();
        m_LabelBadCount.text = DanceGroupChallengeData.m_ScoreInfo.m_nBad.ToString();
        m_LabelMissCount.text = DanceGroupChallengeData.m_ScoreInfo.m_nMiss.ToString();
        m_LabelSpecialCount.text = DanceGroupChallengeData.m_ScoreInfo.m_nSpecial.ToString();
        m_LabelScore.text = DanceGroupChallengeData.m_ScoreInfo.m_nMyScore.ToString();
    }

    // 评级
    private void ShowGrade()
    {
        // A grade value that matches none of the listed types keeps whatever sprite was set
        // before.
        m_SpriteGrade.gameObject.SetActive( true );
        if(DanceGroupChallengeData.m_ScoreInfo.m_nGrade == (int)GradeType.GRADE_D_TYPE )
        {
            m_SpriteGrade.spriteName = "pingfen_d";
        }
        else if(DanceGroupChallengeData.m_ScoreInfo.m_nGrade == (int)GradeType.GRADE_C_TYPE)
        {
            m_SpriteGrade.spriteName = "panding_c";
        }
        else if(DanceGroupChallengeData.m_ScoreInfo.m_nGrade == (int)GradeType.GRADE_B_TYPE)
        {
            m_SpriteGrade.spriteName = "pingfen_b";
        }
        else if(DanceGroupChallengeData.m_ScoreInfo.m_nGrade == (int)GradeType.GRADE_A_TYPE)
        {
            m_SpriteGrade.spriteName = "pingfen_a";
        }
        else if(DanceGroupChallengeData.m_ScoreInfo.m_nGrade == (int)GradeType.GRADE_S_TYPE)
        {
            m_SpriteGrade.spriteName = "pingfen_s";
        }
        else if(DanceGroupChallengeData.m_ScoreInfo.m_nGrade == (int)GradeType.GRADE_SS_TYPE)
        {
            m_SpriteGrade.spriteName = "pingfen_ss";
        }
        m_Fsm.SendEvent("StartCount");
    }

    // 数值跳动开始
    private void CountScore()
    {
        // Only starts the animation; the step size and interval are not reset here.
        m_bStartCount = true;
    }

    // UI响应
    private void OnClickBlock()
    {
        // Jumps straight to the final numbers if the count is still running; otherwise it does
        // nothing.
        if( m_bStartCount == true )
        {
            m_bStartCount = false;
            m_nPlayerScore = 0;
            m_nOrgScore = (int)m_nCurScore;
            ShowScore();
        }
    }

    /// <summary>
    /// Finishes the count first so the final score is on screen before the request goes out; the
    /// reply arrives in OnGetEnterChallengeRes.
    /// </summary>
    private void OnClickCloseBtn()
    {
        OnClickBlock();

        GameMsg_C2S_RequestEnterChallenge tempMsg = new GameMsg_C2S_RequestEnterChallenge();
        NetworkMgr.SendMsg( tempMsg );
    }

    // 网络响应
    private void OnGetEnterChallengeRes(GameMsgBase msg)
    {
        // An error value of 0 reopens the challenge interface. Any other value opens the player's
        // own dance group page, if the player has a group; otherwise no second interface is set.
        GameMsg_S2C_RequestEnterChallengeRes tempResponse = (GameMsg_S2C_RequestEnterChallengeRes)msg;

        BackToWorldData wtcData = new BackToWorldData();
        if ( tempResponse.m_nError == 0 )
        {
            // 进去
            ChallengeSwitchInfo info = new ChallengeSwitchInfo(UIFlag.UI_DanceGroupChallenge,null);
            wtcData.m_SecondFlagToWorld = info;
        }
        else
        {
            // 不进去
            // 有队伍
            if (MyDanceGroupData.HasDanceGroup)
            {
                ChallengeSwitchInfo info = new ChallengeSwitchInfo(UIFlag.UI_MyDanceGroup,null);
                wtcData.m_SecondFlagToWorld = info;
            }
        }
        // Runs on the shared MainCoroutine object rather than on this window.
        MainCoroutine.mainCoroutine.StartCoroutine(ReturnToWorld(wtcData));
    }

    // 回到Wolrd
    IEnumerator ReturnToWorld(BackToWorldData data)
    {
        // Clears the room and the stored score info before the world transition begins.
        RoomData.DestroyRoom();
        DanceGroupChallengeData.ClearChallengeScoreInfo();

        IEnumerator itor = MainLogic.BackToWorld( UIFlag.UI_World , data);
        // Steps the BackToWorld sequence once per frame until it finishes.
        while (itor.MoveNext())
        {
            yield return null;
        }
    }
}
