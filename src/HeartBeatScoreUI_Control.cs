/*
 * Builds the heart-beat match result screen from room data. InitHeartBeatResult first has the
 * result FSM play "win" or "lose" when the local player is a dancer. It then groups the placed
 * dancers by team and sorts each group by place. Next it takes the team score list, adding
 * zero-score entries for teams that are absent. Last, for each team it fills the winner or loser
 * labels and rank slots. ExistTeamInfo supports the gap-filling step.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using LoveDance.Client.Network.Room;
using LoveDance.Client.Common;

/// <summary>
/// 心动计量成绩						
/// </summary>
public class HeartBeatScoreUI_Control : MonoBehaviour
{
    [SerializeField]
    PlayMakerFSM m_ResultFsm;

    [SerializeField]
    ParticleSystem m_LoseParticle;

    [SerializeField]
    TeamMatchResultUI_Rank[] m_WinTeamRank;
    [SerializeField]
    TeamMatchResultUI_Rank[] m_LoseTeamRank;

    [SerializeField]
    UILabel m_WinScore;
    [SerializeField]
    UILabel m_LoseScore;

    [SerializeField]
    UILabel m_WinHeartValue;
    [SerializeField]
    UILabel m_LoseHeartValue;

    public void InitHeartBeatResult()
    {
        // 看玩家自己是胜利还是失利，播放对应动画
        if (RoomData.Me.RoleType == RoleRoomType.Dancer)
        {
            // Only dancers get a win or lose animation, decided by whether the player's own team
            // is the winning team.
            if (RoomData.IsHeartBeatWinner((byte)RoomData.Me.HBTeam))
            {
                m_ResultFsm.SendEvent("win");
            }
            else
            {
                m_ResultFsm.SendEvent("lose");
            }
        }

        // 头像排队用的
        List<RoomPlayer>[] allDancerInfo = new List<RoomPlayer>[3];
        // Indexed by team value: only entries 1 and 2 get lists, and entry 0 stays null.
        for (int i = 1; i < 3; ++i)
        {
            allDancerInfo[i] = new List<RoomPlayer>();
        }

        // Scans dancer positions 0 to 3, and leaves out empty seats and players whose Place is 0
        // or less.
        for (int i = 0; i < 4; ++i)
        {
            RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (player != null && player.MarkInfo.Place > 0)
            {
                allDancerInfo[(int)player.HBTeam].Add(player);
            }
        }

        for (int i = 1; i < 3; ++i)
        {
            if (allDancerInfo[i] != null)
            {
                // Ascending Place, so the player with place 1 fills rank slot 0.
                allDancerInfo[i].Sort(delegate(RoomPlayer a, RoomPlayer b)
                {
                    return a.MarkInfo.Place.CompareTo(b.MarkInfo.Place);
                });
            }
        }

        List<HeartBeatMarkInfo> teamInfo = RoomData.GetHeartBeatMarkList();

        HeartBeatTeam team = HeartBeatTeam.NONE;

        // With fewer than two entries, each of teams 1 and 2 that has no entry gets one with zero
        // marks. For example, a list holding only team 2 gains a team 1 entry, so both label sets
        // are written.
        if (teamInfo.Count < 2)
        {
            for(int i = 1;i < 3; ++i)
            {
                if(!ExistTeamInfo(teamInfo, (HeartBeatTeam)i))
                {
                    HeartBeatMarkInfo info = new HeartBeatMarkInfo();
                    info.m_HeartBeatTeam = (byte)i;
                    info.m_HeartBeatMark = 0;
                    info.m_HeartBeatTeamMark = 0;
                    teamInfo.Add(info);
                }
            }
        }

        int index = 0;

        // Each team writes either the winner or the loser labels and rank slots, chosen by
        // IsHeartBeatWinner for that team.
        for (int i = 0; i < teamInfo.Count; ++i)
        {
            team = (HeartBeatTeam)teamInfo[i].m_HeartBeatTeam;
            TeamMatchResultUI_Rank[] teamRank = null;
            // 心动值和分数
            if (RoomData.IsHeartBeatWinner((byte)team))
            {
                m_WinScore.text = teamInfo[i].m_HeartBeatTeamMark.ToString();
                m_WinHeartValue.text = teamInfo[i].m_HeartBeatMark.ToString();
                teamRank = m_WinTeamRank;
            }
            else
            {
                m_LoseScore.text = teamInfo[i].m_HeartBeatTeamMark.ToString();
                m_LoseHeartValue.text = teamInfo[i].m_HeartBeatMark.ToString();
                teamRank = m_LoseTeamRank;
            }

            // 玩家排名
            index = 0;
            // Shows one rank slot per sorted dancer, and index counts the slots used.
            for (int j = 0; j < allDancerInfo[(int)team].Count; ++j)
            {
                teamRank[j].gameObject.SetActive(true);
                teamRank[j].RefreshResult(allDancerInfo[(int)team][j]);
                ++index;
            }

            // Hides the rest, e.g. two dancers with four slots hides slots 2 and 3.
            for (; index < teamRank.Length; ++index)
            {
                teamRank[index].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Linear scan by team byte that returns false for an empty list. Null entries are logged and
    /// skipped rather than matched.
    /// </summary>
    bool ExistTeamInfo(List<HeartBeatMarkInfo> teamInfo, HeartBeatTeam team)
    {
        int length = teamInfo.Count;
        for(int i = 0;i < length; ++i)
        {
            HeartBeatMarkInfo info = teamInfo[i];
            if(info != null)
            {
                if (info.m_HeartBeatTeam == (byte)team)
                {
                    return true;
                }
            }
            else
            {
                Debug.LogError("HeartBeatScoreUI_Control ExistTeamInfo failed." +
                    "Var can not be null.");
            }
        }
        return false;
    }
}
