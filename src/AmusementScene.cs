/*
 * Runs the client side of an amusement room. It points the scene camera at the main player and
 * places players and their pets at stand points. When an item is clicked, it walks the main player
 * there and then asks the server to use it. Incoming amusement events go to per-event components.
 * Awake must run first, because it caches the two stand-point arrays that PlayerEnterScene and
 * NewPlayerEnter index into. Event components are added to this GameObject when first needed and
 * then reused, so the event path and the undersea boat accessors share one boat instance.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Logic;

public class AmusementScene : MonoBehaviour
{
    private CSceneCamera m_SceneCamera = null;
    /// <summary>
    /// Group 0 stand points; slot 0 receives the main player and late joiners outside a
    /// constellation first entry.
    /// </summary>
    private Transform[] m_NewPlayerPos = null;
    /// <summary>
    /// Group 1 stand points, used only on a constellation room's first entry.
    /// </summary>
    private Transform[] m_ConstellationPlayerPos = null;
    /// <summary>
    /// Set when an item is clicked. RequestUseAmusementObject reads it when the walk ends, and
    /// RequestStopUseAmusementItem clears it.
    /// </summary>
    private SceneItem m_CurSceneItem = null;
    private SceneEvent_MerryGoRound m_MerryGoRound = null;
    private SecenEvent_ExtraExp m_ExtraExp = null;
    private SceneEvent_PushSwing m_PushSwing = null;
    private SceneEvent_UnderseaBoat m_UnderseaBoat = null;

    private void Awake()
    {
        // Without a current scene behaviour the stand-point arrays stay null, and the placement
        // methods would then fail on indexing.
        if (CSceneBehaviour.Current != null)
        {
            m_SceneCamera = CSceneBehaviour.Current.CameraControl;

            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (m_SceneCamera != null && m_SceneCamera.SpringControl != null && mainPlayer != null)
            {
                m_SceneCamera.SpringControl.PlayerTran = mainPlayer.transform;
            }

            m_NewPlayerPos = CSceneBehaviour.Current.StandPlayerPosition[0].m_PlayerPosition;
            m_ConstellationPlayerPos = CSceneBehaviour.Current.StandPlayerPosition[1].m_PlayerPosition;

            gameObject.AddComponent<SceneBehaviourHandler>();
        }
    }

    /// <summary>
    /// Routes an event by its numeric ID, and IDs outside the four cases are ignored. The param
    /// must be the subclass that matches its ID, otherwise the explicit cast throws
    /// InvalidCastException.
    /// </summary>
    private void SetAmusementEvent(AmusementEventParam param)
    {
        switch ((AmusementEvent)param.EventID)
        {
            case AmusementEvent.MerryGoRound:
                if (m_MerryGoRound == null)
                {
                    m_MerryGoRound = gameObject.AddComponent<SceneEvent_MerryGoRound>();
                }

                AmusementEventParam_MerryGoRound merryGoRound = (AmusementEventParam_MerryGoRound)param;
                m_MerryGoRound.OnMerryGoRound(merryGoRound);
                break;
            case AmusementEvent.ExtraExp:
                if (m_ExtraExp == null)
                {
                    m_ExtraExp = gameObject.AddComponent<SecenEvent_ExtraExp>();
                }

                AmusementEventParam_ExtraExp extraExp = (AmusementEventParam_ExtraExp)param;
                m_ExtraExp.OnAddExtraExp(extraExp);
                break;
            case AmusementEvent.PushSwing:
                if (m_PushSwing == null)
                {
                    m_PushSwing = gameObject.AddComponent<SceneEvent_PushSwing>();
                }

                AmusementEventParam_PushSwing pushSwing = (AmusementEventParam_PushSwing)param;
                m_PushSwing.OnPushSwing(pushSwing);
                break;
            case AmusementEvent.UnderseaBoat:
                if (m_UnderseaBoat == null)
                {
                    m_UnderseaBoat = gameObject.AddComponent<SceneEvent_UnderseaBoat>();
                }

                AmusementEventParam_UnderseaBoat underseaBoat = (AmusementEventParam_UnderseaBoat)param;
                m_UnderseaBoat.OnUnderseaBoat(underseaBoat);
                break;
            default: break;
        }
    }

    /// <summary>
    /// Any pose in progress is stopped first, even if the walk is then refused. The walk starts
    /// only when the player holds no item (index 0) and is not on a vehicle.
    /// </summary>
    private void OnClickItem(GameObject go)
    {
        if (go != null)
        {
            if (AmusementData.m_MePoseID != 0 && AmusementUI_Control.amusementcontrol != null)
            {
                AmusementUI_Control.amusementcontrol.RequestStopPose();
            }

            if (AmusementData.m_MeItemIndex == 0 && !VehicleData.IsOnVehicle)
            {
                SceneItem item = go.GetComponent<SceneItem>();
                if (item != null)
                {
                    m_CurSceneItem = item;

                    PlayerBase player = CommonLogicData.MainPlayer;
                    if (player != null)
                    {
                        // Any earlier auto-move is stopped before the new one starts. The new walk
                        // ends within item.Distance of item.Center and then calls
                        // RequestUseAmusementObject, which sends the actual use request.
                        player.MovementMotor.StopAutoMove();
                        player.MovementMotor.AutoMove(item.Center.position, item.Distance, RequestUseAmusementObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the refusal tip only while the player is idle, meaning no item and no vehicle;
    /// otherwise the call does nothing.
    /// </summary>
    private void OnForbiddenCarrousel()
    {
        if (AmusementData.m_MeItemIndex == 0 && !VehicleData.IsOnVehicle)
        {
            string tip = SystemTips.GetTipsContent("Amusement_MerryGoRound");
            TipsBoxMgr.ShowOKTipsBox(tip);
        }
    }

    private void OnForbiddenPushSwing()
    {
        if (AmusementData.m_MeItemIndex == 0 && !VehicleData.IsOnVehicle)
        {
            string tip = SystemTips.GetTipsContent("Amusement_PushSwing");
            TipsBoxMgr.ShowOKTipsBox(tip);
        }
    }

    /// <summary>
    /// Runs as the auto-move callback. The item index is sent as a byte, and the cast keeps only
    /// the low 8 bits, so an index of 300 would go out as 44.
    /// </summary>
    private void RequestUseAmusementObject()
    {
        if (m_CurSceneItem != null)
        {
            AmusementActionParam_UseItem actionParam = new AmusementActionParam_UseItem();
            actionParam.m_ItemIndex = (byte)m_CurSceneItem.ItemIndex;

            GameMsg_C2S_DoAmusementAction msg = new GameMsg_C2S_DoAmusementAction()
            {
                m_ActionType = actionParam.ActionType,
                m_Param = actionParam
            };

            NetworkMgr.SendMsg(msg);
        }
    }

    /// <summary>
    /// The stop request is sent even when no item was remembered.
    /// </summary>
    private void RequestStopUseAmusementItem()
    {
        if (m_CurSceneItem != null)
        {
            m_CurSceneItem = null;
        }

        AmusementActionParam_StopUseItem acionParma = new AmusementActionParam_StopUseItem();

        GameMsg_C2S_DoAmusementAction msg = new GameMsg_C2S_DoAmusementAction()
        {
            m_ActionType = acionParma.ActionType,
            m_Param = acionParma
        };

        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// CSceneBehaviour.Current is used here without a check. FinishUseAmusementItem passes the same
    /// two layers to SetLayer in swapped order with the flag flipped, so the two calls form a pair
    /// around device use, along with the switch to the device UI and back.
    /// </summary>
    private void PrepareUseAmusementItem(BehaviourUIType behaviourUIType)
    {
        Dictionary<int, SceneItem> itemMap = CSceneBehaviour.Current.GetSceneItemMap();
        foreach (var itemPair in itemMap)
        {
            CommonFunc.SetLayer(itemPair.Value.gameObject, GameLayer.Scene, false, GameLayer.Scene_UI);
        }

        if (AmusementUI_Control.amusementcontrol != null)
        {
            AmusementUI_Control.amusementcontrol.ChangeToDeviceUI(behaviourUIType);
        }
    }

    private void FinishUseAmusementItem()
    {
        Dictionary<int, SceneItem> itemMap = CSceneBehaviour.Current.GetSceneItemMap();
        foreach (var itemPair in itemMap)
        {
            CommonFunc.SetLayer(itemPair.Value.gameObject, GameLayer.Scene_UI, true, GameLayer.Scene);
        }

        if (AmusementUI_Control.amusementcontrol != null)
        {
            AmusementUI_Control.amusementcontrol.ChangeToRoomUI();
        }
    }

    /// <summary>
    /// Only a teleport of the main player moves anyone. Afterwards its GameObject is sent
    /// RequestSyncMoveInfo, and DontRequireReceiver stops Unity from logging an error if no
    /// component handles it.
    /// </summary>
    private void OnPlayerTeleport( TeleportParam param)
    {
        if (param != null)
        {
            PlayerBase player = param.m_Player.GetComponent<PlayerBase>();
            if (player != null && CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
            {
                player.transform.position = param.m_Trans.position;
                player.SendMessage("RequestSyncMoveInfo", SendMessageOptions.DontRequireReceiver);
            }
        }    
    }

    /// <summary>
    /// Places each listed player who is also an amusement guest; null entries and non-guests are
    /// skipped. When bNewStyle is true, the player and pet are also switched to the Amusement
    /// style.
    /// </summary>
    public void PlayerEnterScene(bool bNewStyle)
    {
        List<PlayerBase> playerList = AmusementData.m_PlayerList;
        for (int i = 0; i < playerList.Count; ++i)
        {
            PlayerBase player = playerList[i];
            if (player == null) continue;
            Transform trans = player.transform;
            Vector3 pos = Vector3.zero;
            float orient = 0f;
            Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);

            AmusementPlayer amusementPlayer = AmusementData.GetAmusementGuestById(player.RoleAttr.RoleID);
            if (amusementPlayer != null)
            {
                if (AmusementData.m_RoomType == (byte)AmusementRoomType.Constellation 
                    && AmusementData.m_ConstellationFirstEnter)
                {
                    // List index i maps to slot i+1, so slot 0 is unused and the array needs
                    // Count+1 entries. With 3 players, slots 1 to 3 are used and the array must
                    // hold at least 4. Null entries still occupy their index.
                    int posIndex = i;
                    trans.position = m_ConstellationPlayerPos[posIndex + 1].position;
                    trans.rotation = m_ConstellationPlayerPos[posIndex + 1].rotation;
                }
                else
                {
                    if (CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
                    {
                        trans.position = m_NewPlayerPos[0].position;
                        trans.rotation = m_NewPlayerPos[0].rotation;
                    }
                    else
                    {
                        // Other players take their stored position, lifted 0.01 on y, and use
                        // RoleOrient as a yaw in degrees about world up.
                        pos = player.RoleAttr.RolePosition;
                        pos.y += 0.01f;
                        orient = player.RoleAttr.RoleOrient;

                        trans.position = pos;
                        trans.rotation = Quaternion.Euler(Vector3.up * orient);
                    }
                }

                if (pet != null)
                {
                    pet.SetPetPosition(trans.position + CommonDef.PET_POSITION_OFFSET);
                    pet.transform.rotation = trans.rotation;
                }

                if (bNewStyle)
                {
                    player.CurrentStyle = PlayerStyleType.Amusement;
                    if (pet != null)
                    {
                        pet.CurrentStyle = PlayerStyleType.Amusement;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Places one late joiner: constellation slot 2 on a first entry, otherwise normal slot 0.
    /// Unlike PlayerEnterScene, it does not check guest status and always applies the Amusement
    /// style.
    /// </summary>
    public void NewPlayerEnter(PlayerBase player)
    {
        if (player != null)
        {
            Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
            Transform trans = player.transform;

            if (AmusementData.m_RoomType == (byte)AmusementRoomType.Constellation 
                && AmusementData.m_ConstellationFirstEnter)
            {
                trans.position = m_ConstellationPlayerPos[2].position;
                trans.rotation = m_ConstellationPlayerPos[2].rotation;
            }
            else
            {
                trans.position = m_NewPlayerPos[0].position;
                trans.rotation = m_NewPlayerPos[0].rotation;
            }         

            if (pet != null)
            {
                pet.SetPetPosition(trans.position + CommonDef.PET_POSITION_OFFSET);
                pet.transform.rotation = trans.rotation;
            }

            player.CurrentStyle = PlayerStyleType.Amusement;
            if (pet != null)
            {
                pet.CurrentStyle = PlayerStyleType.Amusement;
            }
        }
    }

    /// <summary>
    /// The boat component is created on demand, so a dock can be requested before any undersea boat
    /// event arrives.
    /// </summary>
    public Transform GetUnderseaBoatDockTrans()
    {
        if (m_UnderseaBoat == null)
        {
            m_UnderseaBoat = gameObject.AddComponent<SceneEvent_UnderseaBoat>();
        }

        return m_UnderseaBoat.GetCurrentDockTran();
    }

    public void SetPlayerToOcean(Vector3 playerPos)
    {
        // Does nothing until the boat component exists, created either by an event or by
        // GetUnderseaBoatDockTrans.
        if (m_UnderseaBoat != null)
        {
            m_UnderseaBoat.SetOcean(playerPos);
        }
    }
}
