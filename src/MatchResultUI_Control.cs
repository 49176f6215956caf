/*
 * Runs the end-of-match result window. On show, it fills the rank rows and the local player's
 * detail panel. Single mode takes the player list passed in the window data, team mode groups the
 * four dancer seats by team colour, and HeartBeat mode groups them by heart-beat side. Update
 * counts down 30 seconds and then leaves automatically; the back button leaves the same way
 * through OnQuitResult. Leaving either returns to the world when the room is already quit, or
 * notifies the server and then rebuilds the room scene in the SwitchToRoom coroutine. mInQuiting
 * stops the countdown and blocks a second exit, and OnShowWnd resets it and the timer each time
 * the window opens.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Room;
using LoveDance.Client.Network;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic.VIP;

public class MatchResultUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_LabelTime;

    /// <summary>
    /// Rows in display order. Single mode writes a player to row Place - 1, so there must be at
    /// least as many rows as the highest place.
    /// </summary>
    [SerializeField]
    private MatchResultUI_Rank[] m_MatchRank;

    [SerializeField]
    private MatchResultUI_Detail m_MatchDetail;

    [SerializeField]
    private UISprite m_MyRank;

    [SerializeField]
    private UISprite m_MyGrade;

    [SerializeField]
    private PlayMakerFSM m_FSM;

    [SerializeField]
    private Transform m_PhotoCaptureDock;

    [SerializeField]
    private TeamMatchResultUI_Control mTeamMatchResultCtrl;

    [SerializeField]
    private HeartBeatScoreUI_Control m_HeartBeatResult;

    [SerializeField]
    private UIImageButton m_GameCenterBtn;

    /// <summary>
    /// Set when an exit starts. It stops Update's countdown and makes later calls to QuitResult or
    /// AuditionQuit do nothing.
    /// </summary>
    private bool mInQuiting = false;

    /// <summary>
    /// Seconds left before OnQuitResult is called automatically.
    /// </summary>
    private float mWaitTime = 30.0f;

    public override void OnShowWnd(WndData wndData)
    {
        CSceneBehaviour.Current.CameraNoFocus();
        
        PrepareRankInfo(wndData.ExData);
        PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock, false, null, null, ShareUIFlag.None);
        base.OnShowWnd(wndData);
        
        // The FSM runs only for a local dancer; spectators and players who are not in the room get
        // it hidden.
        if (RoomData.Me != null && RoomData.Me.RoleType == RoleRoomType.Dancer)
        {
            m_FSM.gameObject.SetActive(true);
            m_FSM.Fsm.Event("play");
        }
        else
        {
            m_FSM.gameObject.SetActive(false);
        }
        
        if (RoomData.RoomEndReward != null)
        {
            UIMgr.ShowUISync(UIFlag.UI_Reward, RoomData.RoomEndReward);
        }
        
        // The window can be shown again, so the exit guard, the 30-second timer and the hidden
        // button are reset on every show.
        mInQuiting = false;
        mWaitTime = 30.0f;
        m_GameCenterBtn.gameObject.SetActive(false);
    }

    public override void OnHideWnd()
    {
        PhotoCaptureControl.DettachPhotoCapture();

        RoomData.ShowClothEffect(true);

        base.OnHideWnd();
    }

    /// <summary>
    /// Called by a rank row when its checkbox is set on another player's row; it fills the
    /// comparison column of the detail panel.
    /// </summary>
    public void RequestCompareWithOther(RoomMark markInfo, RoomPlayer playerInfo)
    {
        m_MatchDetail.SetVsOtherDetail(markInfo, playerInfo);
    }

    private void PrepareRankInfo(object obj)
    {
        // In single mode, ExData must be a List<RoomPlayer>, because the as cast gives null for
        // anything else and rankInfo.Count is then read.
        List<RoomPlayer> rankInfo = obj as List<RoomPlayer>;
        // 设置offset
        m_MatchDetail.SetStaticLabel(RoomData.PlaySongMode);
        if (RoomData.PlaySongMode != SongMode.HeartBeat)
        {
            int rankCount = 0;
            switch (RoomData.DanceMode)
            {
                case RoomDanceMode.SINGLE:
                    // Places are 1-based, so a player with Place 3 goes to row 2; players with
                    // Place 0 are skipped and get no row.
                    int infoCount = rankInfo.Count;
                    for (int i = 0; i < infoCount; ++i)
                    {
                        RoomPlayer info = rankInfo[i];
                        if (info != null && info.MarkInfo.Place > 0)
                        {
                            rankCount++;
                            bool isSelf = info == RoomData.Me ? true : false;
                            m_MatchRank[info.MarkInfo.Place - 1].gameObject.SetActive(true);
                            m_MatchRank[info.MarkInfo.Place - 1].RefreshResult(info, isSelf);
                            if (info == RoomData.Me)
                            {
                                ShowDetail(info.MarkInfo);
                            }
                        }
                    }
                    // Rows from rankCount onward are hidden. This assumes the places given out are
                    // 1..rankCount with no gaps; for example, three placed players fill rows 0-2,
                    // and row 3 onward is hidden.
                    for (; rankCount < m_MatchRank.Length; ++rankCount)
                    {
                        m_MatchRank[rankCount].gameObject.SetActive(false);
                    }

                    // Pre-checks a row other than the dancer's own. A dancer who is not first gets
                    // the winner's row; the winner gets second place's row, but only if that row
                    // is shown.
                    if (RoomData.Me != null && RoomData.Me.RoleType == RoleRoomType.Dancer)
                    {
                        if (RoomData.Me.MarkInfo.Place != 1)
                        {
                            m_MatchRank[0].RankCheckbox.CheckedInstantly = true;
                        }
                        else if (m_MatchRank[1].gameObject.activeSelf)
                        {
                            m_MatchRank[1].RankCheckbox.CheckedInstantly = true;
                        }
                    }

                    break;
                case RoomDanceMode.TEAM:
                    PrepareTeamRankInfo();
                    break;
            }
            // The team panel is shown for every non-HeartBeat mode, single as well as team, and
            // the heart-beat panel is hidden.
            mTeamMatchResultCtrl.gameObject.SetActive(true);
            mTeamMatchResultCtrl.ShowTeamInfo();
            m_HeartBeatResult.gameObject.SetActive(false);
        }
        else
        {
            PrepareHeartBeatRankInfo();
            m_HeartBeatResult.gameObject.SetActive(true);
            m_HeartBeatResult.InitHeartBeatResult();
            mTeamMatchResultCtrl.gameObject.SetActive(false);
        }
    }

    private void PrepareTeamRankInfo()
    {
        // One list per team colour, indexed by the RoomTeamColor value.
        List<RoomPlayer>[] rankInfo = new List<RoomPlayer>[(int)RoomTeamColor.MAX];
        for (int index = 0; index < (int)RoomTeamColor.MAX; ++index)
        {
            rankInfo[index] = new List<RoomPlayer>();
        }

        int rankCount = 0;
        // Total mark per team, indexed the same way as rankInfo.
        uint[] teamMark = new uint[3];
        // Scans the four dancer seats; a dancer with no place (Place 0) is neither counted nor
        // listed.
        for (int i = 0; i < 4; ++i)
        {
            RoomPlayer info = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (info != null && info.MarkInfo.Place > 0)
            {
                rankCount++;
                rankInfo[(int)info.TeamColor].Add(info);
                teamMark[(int)info.TeamColor] += info.MarkInfo.Mark;
            }
        }

        // Sorting by ascending Place puts each team's best dancer first, so index 0 of each list
        // is the player who gets the team badge.
        for (int i = 1; i < (int)RoomTeamColor.MAX; ++i)
        {
            rankInfo[i].Sort((RoomPlayer a, RoomPlayer b) =>
            {
                return a.MarkInfo.Place.CompareTo(b.MarkInfo.Place);
            });
        }
        // RED is the top team unless BLUE's total is strictly higher, so a tie such as 5000 to
        // 5000 goes to RED.
        RoomTeamColor topColor = RoomTeamColor.RED;
        if (teamMark[(int)RoomTeamColor.RED] < teamMark[(int)RoomTeamColor.BLUE])
        {
            topColor = RoomTeamColor.BLUE;
        }
        
        int index1 = 0;
        bool isTopPlayer = false;
        bool isTopTeam = true;
        // The top team fills rows from 0, and the other team starts after it. For example, if the
        // top team has 2 dancers and the other has 2, the top team uses rows 0-1 and the other
        // uses rows 2-3.
        for (int j = 1; j < (int)RoomTeamColor.MAX; ++j)
        {
            RoomPlayer info = null;
            isTopTeam = true;
            if (j != (int)topColor)
            {
                isTopTeam = false;
            }
            for (int i = 0; i < rankInfo[j].Count; ++i)
            {
                isTopPlayer = false;
                info = rankInfo[j][i];
                index1 = i;
                if (i == 0)
                {
                    isTopPlayer = true;
                }
                if (!isTopTeam)
                {
                    // The offset is the top team's size and not a fixed value, so uneven teams
                    // still pack with no gaps.
                    index1 += rankInfo[(int)topColor].Count;
                }
                bool isSelf = info == RoomData.Me ? true : false;
                m_MatchRank[index1].gameObject.SetActive(true);
                m_MatchRank[index1].RefreshResult(info, isSelf);
                m_MatchRank[index1].RefreshTeamResult(isTopTeam, isTopPlayer);
                if (info == RoomData.Me)
                {
                    ShowDetail(info.MarkInfo);
                }
            }
        }

        // RoomData.Me is read without a null test here. A dancer on the losing team is pre-checked
        // against row 0, the winners' best; a winner is pre-checked against the first row after
        // the top team, if that row is shown.
        if(RoomData.Me.TeamColor != topColor)
        {
            m_MatchRank[0].RankCheckbox.CheckedInstantly = true;
        }
        else if (m_MatchRank[rankInfo[(int)topColor].Count].gameObject.activeSelf)
        {
            m_MatchRank[rankInfo[(int)topColor].Count].RankCheckbox.CheckedInstantly = true;
        }

        // rankCount counts placed dancers across both teams, so every row after the last one
        // filled is hidden.
        for (; rankCount < m_MatchRank.Length; ++rankCount)
        {
            m_MatchRank[rankCount].gameObject.SetActive(false);
        }
    }

    //心跳赛中排序树形展示队伍排名
    private void PrepareHeartBeatRankInfo()
    {
        // Same layout as team mode, but lists and totals are indexed by HeartBeatTeam.
        List<RoomPlayer>[] rankInfo = new List<RoomPlayer>[(int)HeartBeatTeam.MAX];
        for (int index = 0; index < (int)HeartBeatTeam.MAX; ++index)
        {
            rankInfo[index] = new List<RoomPlayer>();
        }

        int rankCount = 0;
        uint[] teamMark = new uint[(int)HeartBeatTeam.MAX];
        for (int i = 0; i < 4; ++i)
        {
            RoomPlayer info = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (info != null && info.MarkInfo.Place > 0)
            {
                rankCount++;
                rankInfo[(int)info.HBTeam].Add(info);
                teamMark[(int)info.HBTeam] += info.MarkInfo.Mark;
            }
        }
        // Only sides from LEFT up to MAX are sorted and displayed.
        for (int i = (int)HeartBeatTeam.LEFT; i < (int)HeartBeatTeam.MAX; ++i)
        {
            rankInfo[i].Sort((RoomPlayer a, RoomPlayer b) =>
            {
                return a.MarkInfo.Place.CompareTo(b.MarkInfo.Place);
            });
        }
        // The winning side comes from RoomData.IsHeartBeatWinner and not from the summed marks:
        // LEFT unless it is reported as not winning, otherwise RIGHT.
        HeartBeatTeam topTeam = HeartBeatTeam.LEFT;
        if(!RoomData.IsHeartBeatWinner((byte)HeartBeatTeam.LEFT))
        {
            topTeam = HeartBeatTeam.RIGHT;
        }

        int index1 = 0;
        bool isTopPlayer = false;
        bool isTopTeam = true;
        //先展示赢得一方
        for (int j = (int)HeartBeatTeam.LEFT; j < (int)HeartBeatTeam.MAX; ++j)
        {
            RoomPlayer info = null;
            isTopTeam = true;
            if (j != (int)topTeam)
            {
                isTopTeam = false;
            }
            for (int i = 0; i < rankInfo[j].Count; ++i)
            {
                isTopPlayer = false;
                info = rankInfo[j][i];
                index1 = i;
                if (i == 0)
                {
                    isTopPlayer = true;
                }
                if (!isTopTeam)
                {
                    index1 += rankInfo[(int)topTeam].Count;
                }
                bool isSelf = info == RoomData.Me ? true : false;
                m_MatchRank[index1].gameObject.SetActive(true);
                m_MatchRank[index1].RefreshResult(info, isSelf);
                m_MatchRank[index1].RefreshTeamResult(isTopTeam, isTopPlayer);
                if (info == RoomData.Me)
                {
                    ShowDetail(info.MarkInfo);
                }
        
            }
        }

        // RoomData.Me must be non-null here. Pre-checking follows the same rule as team mode,
        // based on whether the local player's side won.
        if (RoomData.Me.HBTeam != topTeam)
        {
            m_MatchRank[0].RankCheckbox.CheckedInstantly = true;
        }
        else if (m_MatchRank[rankInfo[(int)topTeam].Count].gameObject.activeSelf)
        {
            m_MatchRank[rankInfo[(int)topTeam].Count].RankCheckbox.CheckedInstantly = true;
        }

        for (; rankCount < m_MatchRank.Length; ++rankCount)
        {
            m_MatchRank[rankCount].gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Once an exit has started, the countdown stops and the label is no longer updated.
        if (mInQuiting)
        {
            return;
        }
        mWaitTime -= Time.deltaTime;
        if (mWaitTime <= 0.0f)
        {
            OnQuitResult();
        }
        else
        {
            // Rounds up for display, so 29.4 seconds left shows "30" and 0.3 shows "01".
            m_LabelTime.text = ((int)mWaitTime + 1).ToString("D2");
        }
    }

    private void ShowDetail(RoomMark markInfo)
    {
        m_MatchDetail.SetMyselfDetail(markInfo);

        // Places 1 to 3 get their own sprite; any other place, including 0, gets the fourth.
        if (markInfo.Place == 1)
        {
            m_MyRank.spriteName = "pf_diyi";
        }
        else if (markInfo.Place == 2)
        {
            m_MyRank.spriteName = "pf_dier";
        }
        else if (markInfo.Place == 3)
        {
            m_MyRank.spriteName = "pf_disan";
        }
        else
        {
            m_MyRank.spriteName = "pf_disi";
        }       
        
        // A grade that matches none of these branches leaves the previous grade sprite in place.
        if (markInfo.Grade == RoomDanceGrade.D)
        {
            m_MyGrade.spriteName = "pingfen_d";
        }
        else if (markInfo.Grade == RoomDanceGrade.C)
        {
            m_MyGrade.spriteName = "pingfen_c";
        }
        else if (markInfo.Grade == RoomDanceGrade.B)
        {
            m_MyGrade.spriteName = "pingfen_b";
        }
        else if (markInfo.Grade == RoomDanceGrade.A)
        {
            m_MyGrade.spriteName = "pingfen_a";
        }
        else if (markInfo.Grade == RoomDanceGrade.S)
        {
            m_MyGrade.spriteName = "pingfen_s";
        }
        else if (markInfo.Grade == RoomDanceGrade.SS)
        {
            m_MyGrade.spriteName = "pingfen_ss";
        }
    }

    /// <summary>
    /// Back button handler; it takes the same exit path as the timeout.
    /// </summary>
    void OnBackClick(GameObject obj)
    {
        OnQuitResult();
    }

    private void OnQuitResult()
    {
        // Audition mode always goes to AuditionQuit. Otherwise a Normal room returns to the room
        // and lobby UI, and every other room type returns to the live room and live lobby UI.
        if(RoomData.InAuditionMode)
        {
            AuditionQuit();
        }
        else
        {
            if (RoomData.RoomType == CreateRoomType.Normal)
            {
                QuitResult(UIFlag.UI_Room, UIFlag.UI_Lobby);
            }
            else
            {
                QuitResult(UIFlag.UI_LiveRoom, UIFlag.UI_LiveLobby);
            }
        }
    }

    private void AuditionQuit()
    {
        // Runs only once per show, because mInQuiting is set straight away and stays set until
        // OnShowWnd resets it.
        if (!mInQuiting)
        {
            mInQuiting = true;
            // If the room is already quit, the room is destroyed and the game returns to the live
            // lobby. The tips text is read before DestroyRoom is called.
            if (RoomData.HasQuit)
            {
                BackToWorldData wData = new BackToWorldData();
                wData.m_strTips = RoomData.QuitTips();

                RoomData.DestroyRoom();
                MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.BackToWorld(UIFlag.UI_LiveLobby, wData));
            }
            else
            {
                //有匹配才需要此消息
                NetworkMgr.SendMsg(new GameMsg_C2S_QuitMarkAward()
                {
                    m_nRoomType = (byte)RoomData.RoomType,
                });
                // Unlike QuitResult, no local scene switch happens here. The room is reset and the
                // server is asked to re-enter through QuitRoom with REENTER.
                RoomData.ResetRoom();
                NetworkMgr.SendMsg(new GameMsg_C2S_QuitRoom()
                {
                    m_nQuitTo = (byte)QuitRoomTo.REENTER
                });
            }
        }
    }
    private void QuitResult(UIFlag normalQuit, UIFlag lobbyFlag)
    {
        if (!mInQuiting)
        {
            mInQuiting = true;
            // Same branch as AuditionQuit, but the lobby to return to is chosen by the caller.
            if (RoomData.HasQuit)
            {
                BackToWorldData wData = new BackToWorldData();
                wData.m_strTips = RoomData.QuitTips();
                
                RoomData.DestroyRoom();
                MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.BackToWorld(lobbyFlag, wData));
            }
            else
            {
                //有匹配才需要此消息
                NetworkMgr.SendMsg(new GameMsg_C2S_QuitMarkAward()
                {
                    m_nRoomType = (byte)RoomData.RoomType,
                });
                // Started on the shared MainCoroutine runner rather than on this window, because
                // SwitchToRoom calls UIMgr.DestoryAllUI partway through.
                MainCoroutine.mainCoroutine.StartCoroutine(SwitchToRoom(normalQuit));
            }
        }
    }

    /// <summary>
    /// Rebuilds the room scene step by step. Each nested loader is stepped with MoveNext and waits
    /// one frame per step, and whatever the loader yields is ignored. IsCreatingRoom stays true
    /// from the room reset until the scene and UI are prepared.
    /// </summary>
    private System.Collections.IEnumerator SwitchToRoom(UIFlag flag)
    {
        RoomData.ResetRoom();
        RoomData.IsCreatingRoom = true;
        
        System.Collections.IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext()) yield return null;

        UIMgr.DestoryAllUI();
        
        AnimationLoader.ClearStageSceneAnimation();
        itor = AnimationLoader.LoadRoomSceneAnimation();
        while (itor.MoveNext()) yield return null;
        // Only rooms that are neither Normal nor ProcGuide, and that use default cloth, revert
        // each seated player's body and cloth effect; empty seats are skipped.
        if ((RoomData.RoomType != CreateRoomType.Normal &&
            RoomData.RoomType != CreateRoomType.ProcGuide) &&
            RoomData.UseDefaultCloth)
        {
            for(int i = 0; i < 4; ++i)
            {
                PlayerBase player = RoomData.GetRoomPlayerByPos(i);
                if (player != null)
                {
                    itor = player.RevertBodyAsync(false);
                    while (itor.MoveNext()) yield return null;
                    
                    itor = player.RevertClothEffectAsync();
                    while (itor.MoveNext()) yield return null;
                }
            }
        }
        // Vehicles are reloaded for each of the four seats that has a player with role attributes.
        for(int i = 0; i < 4; ++i)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null && player.RoleAttr != null)
            {
                itor = player.LoadVehicleAsync(player.RoleAttr.VehicleID, false);
                while (itor.MoveNext()) yield return null;
            }
        }

        itor = SceneLoader.LoadStageScene("Room_modify");
        while (itor.MoveNext()) yield return null;

        // curScene stays null when no current scene behaviour exists, and then the player screen
        // positions are not initialised.
        RoomScene curScene = null;
        if (CSceneBehaviour.Current != null)
        {
            curScene = CSceneBehaviour.Current.gameObject.AddComponent<RoomScene>();
        }

        itor = UIMgr.PrepareUIAsync(flag);
        while (itor.MoveNext()) yield return null;

        // RequireReceiver makes Unity log an error if no component on the scene object handles
        // PlayerEnterScene.
        CSceneBehaviour.Current.gameObject.SendMessage("PlayerEnterScene", true, SendMessageOptions.RequireReceiver);
        if (curScene != null)
        {
            if (flag == UIFlag.UI_Room)
            {
                RoomUI_Control.roomcontrol.InitPlayerPos(curScene.GetTransScreenPos());
            }
            else if (flag == UIFlag.UI_LiveRoom)
            {
                LiveRoomUI_Ctrl.roomcontrol.InitPlayerPos(curScene.GetTransScreenPos());
            }
        }

        RoomData.IsCreatingRoom = false;

        // The UI is switched to the room only when the player is not already in a match; the
        // switching screen is hidden either way.
        if (!RoomData.HasInMatch)
        {
            itor = UIMgr.SwitchUIAsync(flag, null);
            while (itor.MoveNext()) yield return null;
        }

        SwitchingControl.HideSwitching();
    }
}
