/*
 * Each time the hall shows, it destroys the previous scene buttons and builds one per entry of
 * AmusementMgr.GetAmusementSceneList, kept in m_Scenes in that order. OnClickScene maps a tapped
 * button back to its position and reads that position from the scene list again. The list's order
 * must therefore match between showing and tapping. Closing leaves the building through the
 * current scene's WorldScene component.
 */
using System.Collections.Generic;
using LoveDance.Client.Data.Amusement;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Amusement;
using UnityEngine;

/// <summary>
/// The amusement park's hall (UIFlag.UI_AmusementHall): a button for each scene of the park's table;
/// a tap asks for a new room there, as a time egg's cell does (title 1, the default name, no password).
/// </summary>
public class AmusementUI_HallControl : UIWnd
{
    [SerializeField]
    private UIGrid m_Grid;
    [SerializeField]
    private GameObject m_ScenePreb;

    /// <summary>
    /// Buttons in scene-list order, so a button's index is its scene's index.
    /// </summary>
    private readonly List<GameObject> m_Scenes = new List<GameObject>();

    public override void OnShowWnd(WndData wndData)
    {
        for (int i = 0; i < m_Scenes.Count; ++i)
        {
            Destroy(m_Scenes[i]);
        }
        m_Scenes.Clear();
        foreach (AmusementSceneData scene in AmusementMgr.GetAmusementSceneList())
        {
            GameObject go = (GameObject)Instantiate(m_ScenePreb);
            go.name = "Scene" + scene.m_SceneID;
            go.transform.parent = m_Grid.transform;
            go.SetActive(true);
            go.GetComponentInChildren<UISprite>().spriteName = scene.m_IconName;
            m_Scenes.Add(go);
        }
        // Lays out the new children before the base window shows.
        m_Grid.Reposition();
        base.OnShowWnd(wndData);
    }

    void OnClickScene(GameObject go)
    {
        int index = m_Scenes.IndexOf(go);
        // A sender not among the built buttons gives -1 and is ignored.
        if (index < 0)
        {
            return;
        }
        GameMsg_C2S_RequestCreateAmusementRoom msg = new GameMsg_C2S_RequestCreateAmusementRoom();
        // The scene id is narrowed to a byte for the message.
        msg.m_SceneID = (byte)AmusementMgr.GetAmusementSceneList()[index].m_SceneID;
        msg.m_TitleID = 1;
        msg.m_RoomName = SystemTips.GetTipsContent("CreateRoom_DefaultName");
        msg.m_Password = string.Empty;
        NetworkMgr.SendMsg(msg);
    }

    void OnClickCloseBtn()
    {
        // Without a current scene or a WorldScene on it, the close does nothing.
        if (CSceneBehaviour.Current != null)
        {
            WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (worldScene != null)
            {
                worldScene.LeaveBuilding(UIID);
            }
        }
    }
}
