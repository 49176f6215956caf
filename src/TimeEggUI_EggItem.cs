/*
 * Shows one egg in the egg list, with its scene's icon and either a countdown or the open-egg tip
 * text. Init stores the TimeEggInfo, looks up the matching amusement scene, draws the time and
 * subscribes RefreshTime to the egg's OnFinish event. Disabling or destroying the item
 * unsubscribes and clears both references, so a reused item needs Init again. Clicking asks the
 * server to create an amusement room for the egg's scene.
 */
using System;
using UnityEngine;
using LoveDance.Client.Data;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Amusement;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network.TimeEgg;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Logic.TimeEgg;
public class TimeEggUI_EggItem : DragpanelItem {
    [SerializeField]
    private UIDragPanelContents m_PanelContent;
    [SerializeField]
    private UISprite m_SpriteScene;
    [SerializeField]
    private UILabel m_LabelTime;

    private AmusementSceneData m_AmusementSceneData;
    public override UIDragPanelContents DragPanelContents
    {
        get
        {
            return m_PanelContent;
        }
    }
    private TimeEggInfo m_EggInfo;
    public void Init(TimeEggInfo info) 
    {
        // A null info returns early, leaving any earlier state and subscription untouched.
        if (info == null)
        {
            return;
        }
        m_EggInfo = info;
        m_AmusementSceneData = AmusementMgr.GetAmusementSceneByID(info.m_AmusementSceneID);
     
        if (m_AmusementSceneData != null)
        {
            string sceneImageStr = m_AmusementSceneData.m_IconName;
            m_SpriteScene.spriteName = sceneImageStr;
        }

        // A positive value counts down, and zero or less shows the open-egg tip; the label is only
        // redrawn here and when OnFinish fires.
        RefreshTime(info.m_EndTime);
        AddEvent();
    }

    private void RefreshTime(float time)
    {
        if (time > 0)
        {
            m_LabelTime.text = GetCdTime(time);
        }
        else
        {
            m_LabelTime.text = SystemTips.GetTipsContent("TimeEgg_OpenEgg");
        }
    }

    private string GetCdTime(float times)
    {
        String cdTime = string.Empty;
        if (times > 0)
        {
            // Fractions are dropped by the int casts; for example, 3725.7 gives h=1, m=2, s=5,
            // which makes "01:02:05", while 125 gives "02:05" because the hour part is left out
            // when it is zero.
            int h = (int)times / 3600;
            int m = (int)(times % 3600) / 60;
            int s = (int)times % 60;

            if (h > 0)
            {
                cdTime = h.ToString("D2") + ":" + m.ToString("D2") + ":" + s.ToString("D2");
            }
            else
            {
                cdTime = m.ToString("D2") + ":" + s.ToString("D2");
            }
        }
        return cdTime;
    }

    private void OnClick()
    {
        if (m_AmusementSceneData != null)
        {
            // The room is requested with a default title of 1, the default room name tip and an
            // empty password; the scene ID is narrowed to a byte.
            GameMsg_C2S_RequestCreateAmusementRoom msg = new GameMsg_C2S_RequestCreateAmusementRoom();
            msg.m_SceneID = (byte)m_AmusementSceneData.m_SceneID; ;
            msg.m_TitleID = 1;
            msg.m_RoomName = SystemTips.GetTipsContent("CreateRoom_DefaultName");
            msg.m_Password = string.Empty;

            NetworkMgr.SendMsg(msg);
        }
    }

    void OnDestroy()
    {
        RemoveEvent();
        m_EggInfo = null;
        m_AmusementSceneData = null;
    }

    private void OnDisable()
    {
        // OnDisable clears state the same way OnDestroy does, so after re-enabling, the item has
        // no event subscription until Init runs again.
        RemoveEvent();
        m_EggInfo = null;
        m_AmusementSceneData = null;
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
}
