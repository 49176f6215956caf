using System.Collections;
using UnityEngine;

/// <summary>
/// The live rooms' lobby window (UIFlag.UI_LiveLobby), reachable through liveLobbycontrol while it
/// exists; when the audition match starts from it, LiveLobbyToMatch takes the players into the match.
/// </summary>
public class LiveLobbyUI_Ctrl : UIWnd
{
    public static LiveLobbyUI_Ctrl liveLobbycontrol = null;

    public override void OnAwake()
    {
        liveLobbycontrol = this;
    }

    public override void OnDestroyWnd()
    {
        if (liveLobbycontrol == this)
        {
            liveLobbycontrol = null;
        }
    }

    public IEnumerator LiveLobbyToMatch(byte[] stageInfo)
    {
        RoomData.HasInMatch = true;

        Loading_StageCtrl.ShowStageLoading(true);

        MediaPlayerControl.StopMusic();

        UIMgr.DestoryAllUI();

        IEnumerator itor = RoomData.CreateAllRoomPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }

        itor = UIMgr.LoadMatch(stageInfo);
        while (itor.MoveNext())
        {
            yield return null;
        }

        Loading_StageCtrl.ShowStageLoading(false);
    }
}
