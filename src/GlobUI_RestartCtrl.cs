/*
 * Draws a Restart button that leaves the current room round, rebuilds the room scene and then asks
 * the server to start a new round. A click first notifies the server, sending EndRoom when the
 * local player is a dancer. It then either returns to the lobby when the room is already quit or
 * sends QuitMarkAward. The rebuild coroutine then runs on the shared MainCoroutine.
 */
using System.Collections;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Room;

public class GlobUI_RestartCtrl : MonoBehaviour
{
    void OnGUI()
    {
        if (GUI.Button(new Rect(550, 40, 60, 60), "Restart"))
        {
            RestartClickEvent();
        }
    }

    private void RestartClickEvent()
    {
        bool me = false;
        if (null != RoomData.Me)
        {
            if (RoomData.Me.RoleType == RoleRoomType.Dancer)
            {
                me = true;
            }
        }

        if (me)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_EndRoom()
            {
                m_nRoomType = (byte)RoomData.RoomType
            });
        }

        if (RoomData.HasQuit)
        {
            BackToWorldData data = new BackToWorldData();
            data.m_strTips = RoomData.QuitTips();
            RoomData.DestroyRoom();
            MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.BackToWorld(UIFlag.UI_Lobby, data));
        }
        else
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_QuitMarkAward()
            {
                m_nRoomType = (byte)RoomData.RoomType
            });
        }

        MainCoroutine.mainCoroutine.StartCoroutine(SwitchToRoomAndRestart());
    }

    /// <summary>
    /// Runs each loading step by calling MoveNext on its enumerator and yielding one frame per
    /// step, so values yielded by the steps themselves are not waited on. The order matters. Room
    /// state is reset, and IsCreatingRoom stays true while the UI is torn down, room animations and
    /// the Room_modify scene load, the RoomScene component is added and the room UI is prepared.
    /// Only after that does the player enter the scene and the flag clear.
    /// </summary>
    IEnumerator SwitchToRoomAndRestart()
    {
        RoomData.ResetRoom();
        RoomData.IsCreatingRoom = true;
        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
        {
            yield return null;
        }

        UIMgr.DestoryAllUI();

        AnimationLoader.ClearStageSceneAnimation();
        itor = AnimationLoader.LoadRoomSceneAnimation();
        while (itor.MoveNext())
        {
            yield return null;
        }

        itor = SceneLoader.LoadStageScene("Room_modify");
        while (itor.MoveNext())
        {
            yield return null;
        }

        RoomScene curScene = null;
        if (null != CSceneBehaviour.Current)
        {
            curScene = CSceneBehaviour.Current.gameObject.AddComponent<RoomScene>();
        }

        itor = UIMgr.PrepareUIAsync(UIFlag.UI_Room);
        while (itor.MoveNext())
        {
            yield return null;
        }

        CSceneBehaviour.Current.gameObject.SendMessage("PlayerEnterScene", true);
        if (null != curScene)
        {
            RoomUI_Control.roomcontrol.InitPlayerPos(curScene.GetTransScreenPos());
        }
        RoomData.IsCreatingRoom = false;

        // Skips switching to the room UI while a match is in progress, then hides the switching
        // screen and sends StartRoom.
        if (!RoomData.HasInMatch)
        {
            itor = UIMgr.SwitchUIAsync(UIFlag.UI_Room, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        SwitchingControl.HideSwitching();

        StartGame();
    }

    private void StartGame()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_StartRoom()
        {
            m_nRoomType = (byte)RoomData.RoomType
        });
    }
}
