/*
 * Keeps the client-side state of the amusement room the local player is in, in static fields, and
 * applies it to the current scene. SerializeAmusementRoom fills the room fields, the guest records
 * (m_GuestList) and the scene player objects (m_PlayerList) from a room snapshot.
 * CreateAllAmusementPlayer, CheckAllAmusePlayerVehicle, SetAllDeviceInviteType,
 * DoAllAmusementEvent and DoAllAmusementAction then build physics and replay the stored state onto
 * the scene, and the last two empty their queues when done. Later changes arrive through single
 * calls such as EnterAmusementPlayer, QuitAmusementPlayer and the DoAction/StopAction methods,
 * which find a role in both lists by role ID. QuitAmusementRoom waits while m_IsCreatingRoom is
 * set, then DestroyRoom resets the fields and tears down every player except the main player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Data.Amusement;
using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Constellation;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Logic;
using LoveDance.Client.Data.Vehicle;
using LoveDance.Client.Common.Messengers;

/// <summary>
/// Every member is static, so there is only one room state at a time and every caller reads and
/// writes the same lists.
/// </summary>
public class AmusementData
{
    //////////////////////////////////////////////////////////////////////////
    // 房间信息
    public static uint m_RoomId = 0;                                // 房间ID
    /// <summary>
    /// Copied from the room snapshot and reset to 0 by DestroyRoom.
    /// </summary>
    public static byte m_SceneId = 0;                               // 场景ID
    /// <summary>
    /// Copied from the room snapshot and reset to 0 by DestroyRoom, like m_SceneId.
    /// </summary>
    public static byte m_TitelID = 0;
    public static string m_RoomName = string.Empty;                 // 房间名称
    public static bool m_HasPwd = false;                            // 是否有密码
    public static string m_RoomPwd = string.Empty;                  // 房间密码
    public static bool m_IsHost = false;                            // 是否房主
    public static byte m_RoomCapacity = 0;                          // 房间容量
    public static byte m_RoomType = 0;                              // 房间类型
    /// <summary>
    /// Scene item index the main player is using, with 0 meaning none; DoActionUseItem and
    /// DoActionChangeState set it and StopActionUseItem clears it, only when the role is m_MeInfo.
    /// </summary>
    public static int m_MeItemIndex = 0;
    /// <summary>
    /// Pose animation ID of the main player, with 0 meaning none; DoActionPose sets it and
    /// StopActionPose clears it.
    /// </summary>
    public static int m_MePoseID = 0;
    /// <summary>
    /// Guest record of the main player, picked during SerializeAmusementRoom and compared by
    /// reference elsewhere; DestroyAmusementPlayer sets it back to null.
    /// </summary>
    public static AmusementPlayer m_MeInfo = null;
    /// <summary>
    /// Guest records from the server; lookups go through GetAmusementGuestById, which returns the
    /// first record with a matching role ID.
    /// </summary>
    public static List<AmusementPlayer> m_GuestList = new List<AmusementPlayer>();	// 玩家列表
    /// <summary>
    /// Scene player objects, built in the same order as m_GuestList; an entry can be null when
    /// creation fails, and the lookups skip and log such entries. The main player's entry is
    /// CommonLogicData.MainPlayer itself.
    /// </summary>
    public static List<PlayerBase> m_PlayerList = new List<PlayerBase>();
    /// <summary>
    /// Actions from the room snapshot, waiting for DoAllAmusementAction to replay them and then
    /// clear the list.
    /// </summary>
    public static List<AmusementActionParam> m_ActionList = new List<AmusementActionParam>();				// 动作列表
    /// <summary>
    /// Maps a scene item index to the role IDs on that item; RecordItemUseState keeps each role ID
    /// at most once per list.
    /// </summary>
    public static Dictionary<int, List<uint>> m_SceneItemState = new Dictionary<int, List<uint>>();					// 角色在设备上状态
    /// <summary>
    /// Events keyed by EventID, sent to the scene once by DoAllAmusementEvent and then cleared.
    /// </summary>
    public static Dictionary<byte, AmusementEventParam> m_EventDic = new Dictionary<byte, AmusementEventParam>();					// 场景事件
    /// <summary>
    /// Maps a scene item index to an invite type, applied to scene items by SetAllDeviceInviteType.
    /// </summary>
    public static Dictionary<byte, byte> m_DeviceInviteType = new Dictionary<byte, byte>();
    /// <summary>
    /// While true, QuitAmusementRoom waits a frame at a time before tearing the room down;
    /// DestroyRoom sets it back to false.
    /// </summary>
    public static bool m_IsCreatingRoom = false;                    // 正在创建娱乐厅等相关房间
    /////////////////////////////////////////////////////////////////////////
    // 星座宫相关数据
    public static bool m_ConstellationFirstEnter = false;           // 是否是第一次进入星座宫大厅
    /// <summary>
    /// Seconds; nothing in this class reads or changes it.
    /// </summary>
    public static float m_ConstellationWaitPlayerTime = 60f;        // 在等待玩家时长
    //////////////////////////////////////////////////////////////////////////
    //房间当前动画（星座动画、约定动画）
    public static bool m_ReadyPrepareRoom = false;                //准备好当前所需数据
    /// <summary>
    /// Played on the first entry of m_PlayerList by PlaySceneAni; girl_AniName goes to the second
    /// entry.
    /// </summary>
    static string boy_AniName = "GC_BOY";
    static string girl_AniName = "GC_GIRL";
    /// <summary>
    /// Camera control transform saved by PlaySceneAni so DelayToShowUI can put the camera back
    /// under it.
    /// </summary>
    static Transform mOldSceneCameraParent = null;
    static Camera mSceneCamera = null;
    /// <summary>
    /// Attaches the scene camera to the anchor StandPlayerPosition[1].m_PlayerPosition[0], plays
    /// the scene animation on the first two players and hides all UI. DelayToShowUI must run
    /// afterwards to put the camera back and show the UI again.
    /// </summary>
    public static void PlaySceneAni()
    {
        mSceneCamera = CSceneBehaviour.Current.CameraControl.TargetCamera;
        mOldSceneCameraParent = CSceneBehaviour.Current.CameraControl.transform;
        if (mSceneCamera != null)
        {
            // The anchor's parent object is turned off while the camera is reparented and reset to
            // the anchor's local origin, then turned back on at the end of this block.
            CSceneBehaviour.Current.StandPlayerPosition[1].m_PlayerPosition[0].parent.gameObject.SetActive(false);
            mSceneCamera.transform.parent = CSceneBehaviour.Current.StandPlayerPosition[1].m_PlayerPosition[0];
            mSceneCamera.transform.localPosition = Vector3.zero;
            // Quaternion's constructor takes raw x, y, z, w components, not Euler angles; scaled
            // to unit length this value is (0, 1, 0, 0), a half turn about the local Y axis.
            mSceneCamera.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
            mSceneCamera.transform.localScale = Vector3.one;
            CSceneBehaviour.Current.StandPlayerPosition[1].m_PlayerPosition[0].parent.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("Amusement main camera can not be null.");
        }
        // Roles come from list position, not from gender: index 0 gets the boy animation and index
        // 1 the girl one, in the order the room snapshot listed the players.
        if (m_PlayerList.Count > 1)
        {
            PlayerBase boy = m_PlayerList[0];
            // The explicit cast throws InvalidCastException if RoleStyle is some other style type;
            // only a null player gives a null style here.
            PlayerAmusementStyle boyStyle = boy != null ? (PlayerAmusementStyle)boy.RoleStyle : null;
            if (boyStyle != null)
                boyStyle.PlaySceneAnimation(boy_AniName);
            else
            {
                Debug.LogError("Boy PlayerAmusementStyle can not be null.");
            }

            PlayerBase girl = m_PlayerList[1];
            PlayerAmusementStyle girlStyle = girl != null ? (PlayerAmusementStyle)girl.RoleStyle : null;
            if (girlStyle != null)
                girlStyle.PlaySceneAnimation(girl_AniName);
            else
            {
                Debug.LogError("Girl PlayerAmusementStyle can not be null.");
            }
        }
        else
        {
            Debug.LogError("Player constellation animation failed." +
                "Player count=" + m_PlayerList.Count);
        }
        // UI is hidden even when the camera or players were missing and only an error was logged.
        Messenger<bool>.Broadcast("ShowAllUI", false);
    }
    /// <summary>
    /// After time seconds, puts the camera back under the saved parent at local (0, 0, -3) with no
    /// rotation, moves every non-null player to the StandPlayerPosition[0] anchor, places their
    /// pets, and shows the UI. mSceneCamera must already be set by PlaySceneAni.
    /// </summary>
    public static IEnumerator DelayToShowUI(float time)
    {
        yield return new WaitForSeconds(time);
        mSceneCamera.transform.parent = mOldSceneCameraParent;
        mSceneCamera.transform.localPosition = new Vector3(0, 0, -3);
        mSceneCamera.transform.localRotation = Quaternion.identity;
        mSceneCamera.transform.localScale = Vector3.one;

        for (int i = 0; i < m_PlayerList.Count; i++)
        {
            PlayerBase np = m_PlayerList[i];
            if (np == null) continue;
            //动画播放完毕，重置玩家位置。
            np.transform.position = CSceneBehaviour.Current.StandPlayerPosition[0].m_PlayerPosition[0].position;
            Pet pet = PetData.GetPlayerEquipedPet(np.RoleAttr.RoleID);
            if (pet != null)
            {
                pet.SetPetPosition(np.transform.position + CommonDef.PET_POSITION_OFFSET);
            }
        }
        Messenger<bool>.Broadcast("ShowAllUI", true);
    }

	/// <summary>
	/// Replaces the whole room state with the snapshot: scalar fields, both player lists, actions,
	/// events and invite types. m_MeInfo is not cleared first, so it keeps its old value if no
	/// entry matches the main player.
	/// </summary>
	public static void SerializeAmusementRoom(AmusementRoomInfo roomInfo)
    {
        m_RoomId = roomInfo.m_RoomID;
        m_SceneId = roomInfo.m_SceneID;
        m_TitelID = roomInfo.m_TitelID;
        m_RoomName = roomInfo.m_RoomName;
        m_HasPwd = roomInfo.m_HasPwd;
        m_RoomPwd = roomInfo.m_RoomPwd;
        m_IsHost = roomInfo.m_IsHost;
        m_RoomCapacity = roomInfo.m_RoomCapacity;
        m_RoomType = roomInfo.m_RoomType;

        // Both lists are cleared and rebuilt in snapshot order, so entry i of m_GuestList and
        // entry i of m_PlayerList describe the same role.
        m_GuestList.Clear();
        m_PlayerList.Clear();
        for (int index = 0; index < roomInfo.m_PlayerList.Count; index++)
        {
            AmusementPlayer playerInfo = roomInfo.m_PlayerList[index];
            m_GuestList.Add(playerInfo);
            // A role ID of 0 is never taken as the main player.
            if(playerInfo.m_RoleId > 0 && CommonLogicData.IsMainPlayer(playerInfo.m_RoleId))
            {
                m_MeInfo = playerInfo;
            }
            PlayerBase player = null;
            // Reference check: the main player's entry reuses the existing
            // CommonLogicData.MainPlayer rather than creating a new object, and only its pet's
            // layer is switched to Player.
            if (m_MeInfo == playerInfo)
            {
                player = CommonLogicData.MainPlayer;
                Pet meTemppet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
                if (meTemppet != null)
                {
                    meTemppet.RefreshPetLayer(GameLayer.Player);
                }
            }
            else
            {
                // Other players get a new logic object from their brief attributes, item packet
                // and gene packet; physics is not built here but later by
                // CreateAllAmusementPlayer. Pet logic is created only when the player object
                // exists.
                player = PlayerManager.CreateLogic(playerInfo.GetBriefAttr(), true,
                                                    playerInfo.m_ItemPacket, playerInfo.m_GenePacket);
                if (player != null)
                    PetData.CreatePlayerPetLogic(playerInfo.m_PlayerPet,
                        player.RoleAttr.RoleID, player.RoleAttr.RoleName);
            }
            if(player != null)
            {
                // Position, facing and move type come from the snapshot and are applied to the
                // main player too.
                player.RoleAttr.RolePosition = new Vector3(playerInfo.m_fPosX,
                                                       playerInfo.m_fPosY,
                                                       playerInfo.m_fPosZ);
                player.RoleAttr.RoleOrient = playerInfo.m_fOrient;
                player.PlayerMoveType = (PlayerMoveType)playerInfo.m_nMoveType;
            }
            // Added even when null, so the two lists stay the same length and order.
            m_PlayerList.Add(player);
        }

        m_ActionList.Clear();
        // Cleared here but filled only when DoAllAmusementAction replays use-item actions.
        m_SceneItemState.Clear();
        for (int index = 0; index < roomInfo.m_ActionList.Count; index++)
        {
            AmusementActionParam actionDataInfo = roomInfo.m_ActionList[index];
            m_ActionList.Add(actionDataInfo);
        }
        m_EventDic.Clear();
        for (int index = 0; index < roomInfo.m_EventList.Count; index++)
        {
            AmusementEventParam eventInfo = roomInfo.m_EventList[index];
            // Dictionary.Add throws ArgumentException if two events in the snapshot share an
            // EventID; the invite-type copy below behaves the same way on a repeated key.
            m_EventDic.Add(eventInfo.EventID, eventInfo);
        }
        m_DeviceInviteType.Clear();
        foreach (var item in roomInfo.m_DeviceInviteType)
        {
            m_DeviceInviteType.Add(item.Key, item.Value);
        }
	}

    /// <summary>
    /// Adds one joining player after the room is set up: guest record, logic object, pet logic,
    /// list entries, then, if the scene has an AmusementScene component, a scene notification and
    /// physics, followed by pet physics. The physics steps run inside this coroutine, so the caller
    /// must drive it over frames.
    /// </summary>
    public static IEnumerator EnterAmusementPlayer(AmusementPlayer guest)
    { 
        m_GuestList.Add(guest);
        
        PlayerBase player = PlayerManager.CreateLogic(guest.GetBriefAttr(), true,
                                                    guest.m_ItemPacket, guest.m_GenePacket);
        if (player != null)
        {
            player.RoleAttr.RolePosition = new Vector3(guest.m_fPosX,
                                                       guest.m_fPosY,
                                                       guest.m_fPosZ);
            player.RoleAttr.RoleOrient = guest.m_fOrient;
            player.PlayerMoveType = (PlayerMoveType)guest.m_nMoveType;

            PetData.CreatePlayerPetLogic(guest.m_PlayerPet,
                player.RoleAttr.RoleID, player.RoleAttr.RoleName);
        }
        // Added even when creation failed, matching the guest entry added at the start.
        m_PlayerList.Add(player);

        if (CSceneBehaviour.Current != null && player != null)
        {
            AmusementScene sceneBehaviour = CSceneBehaviour.Current.gameObject.GetComponent<AmusementScene>();
            if (sceneBehaviour != null)
            {
                sceneBehaviour.NewPlayerEnter(player);
                // The inner iterator is advanced by hand and this coroutine yields null after each
                // step, so every step takes one frame and the values the inner iterator yields are
                // not passed on.
                IEnumerator itor = player.CreatePhysics(true, PhysicsType.Player);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }

            // Pet physics is built whenever the scene and player exist, even if no AmusementScene
            // component was found above.
            Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
            if (pet != null)
            {
                IEnumerator itor = PetData.CreatePlayerPetPhysics(player.RoleAttr.RoleID, GameLayer.Player);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
	}

    /// <summary>
    /// Does nothing unless the role has an equipped pet. When the role's scene object is found, the
    /// pet is placed at the owner's position plus the pet offset, takes the owner's rotation and is
    /// given styleType.
    /// </summary>
    public static void UpdatePlayerPet(uint roleID, PlayerStyleType styleType)
    {
        Pet temppet = PetData.GetPlayerEquipedPet(roleID);
        if (temppet == null) return;

        PetData.RefashPlayerEquipedPetLayer(roleID, GameLayer.Player);
        PlayerBase temp = GetAmusementPlayerById(roleID);
        if (temp != null)
        {
            temppet.SetPetPosition(temp.transform.position + CommonDef.PET_POSITION_OFFSET);
            temppet.transform.rotation = temp.transform.rotation;
            temppet.CurrentStyle = styleType;
        }
    }

	/// <summary>
	/// Removes one leaving role from the guest records and the scene, and tells VehicleData even
	/// when the role was not found.
	/// </summary>
	public static void QuitAmusementPlayer(uint roleId)
	{
		AmusementPlayer guest = GetAmusementGuestById(roleId);
		if( guest != null )
		{
            // Item cleanup runs before the guest is removed from m_GuestList, because
            // StopActionUseItem finds the guest there to read its item index.
            if (guest.m_ItemIndex != 0)
            {
                RemoveItemUseState(roleId);
                StopActionUseItem(roleId);
            }
            m_GuestList.Remove(guest);
		}
        PlayerBase player = GetAmusementPlayerById(roleId);
        if( player != null )
        {
            // The entry leaves the list at once, while the object and its pets are destroyed over
            // later frames by DestoryPlayer on the shared coroutine runner.
            m_PlayerList.Remove(player);
            MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayer(player));
        }

        VehicleData.PlayerQuitRoom(roleId);
	}
    /// <summary>
    /// 创建出场景中所有的玩家的物理
    /// </summary>
    public static IEnumerator CreateAllAmusementPlayer()
    {
        // 创建客机玩家物理
        List<IEnumerator> createlist = new List<IEnumerator>();
        // Builds physics for every non-main player and their equipped pets, then advances all the
        // creation iterators together until all of them finish.
        int listCount = m_PlayerList.Count;
        for (int i = 0; i < listCount; i++)
        {
            PlayerBase player = m_PlayerList[i];
            if(player != null)
            {
                // The main player is skipped; only other players and their pets get physics built
                // here.
                if (!CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
                {
                    IEnumerator itor = player.CreatePhysics(true, PhysicsType.Player);
                    createlist.Add(itor);

                    Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
                    if (pet != null)
                    {
                        // The pet is put on the Player layer before its physics is created.
                        pet.SetCurrentLayer(GameLayer.Player);
                        itor = pet.CreatePetPhysics(true, true);
                        createlist.Add(itor);
                    }
                }
            }
            else
            {
                Debug.LogError("AmusementData CreateAllAmusementPlayer failed." +
                    "PlayerBase can not be null.");
            }
        }
        // Round-robin: on each frame every pending iterator takes one step, so the builds overlap
        // instead of running one after another. For example, two guests with one pet each give
        // four iterators that advance side by side, and the coroutine ends once each of them has
        // returned false and been removed.
        while (createlist.Count > 0)
		{
            // The wait comes first, so the first step of every build runs one frame after the
            // coroutine starts.
            yield return null;
			for( int i = 0 ; i < createlist.Count ; i ++ )
			{
				if( !createlist[i].MoveNext() )
				{
					createlist.RemoveAt(i);
				}
			}
		}
    }
    /// <summary>
    /// For each guest that has a scene object and a non-zero vehicle owner ID, registers the guest
    /// as a passenger of that owner. For riders other than the owner it also makes them follow the
    /// owner, turns off move syncing and plays the vehicle animation, one guest after another.
    /// </summary>
    public static IEnumerator CheckAllAmusePlayerVehicle()
    {
        IEnumerator itor = null;
        for (int i = 0; i < m_GuestList.Count; i++)
        {
            AmusementPlayer tempGuest = m_GuestList[i];
            if (tempGuest != null)
            {
                PlayerBase tempPlayer = GetAmusementPlayerById(tempGuest.m_RoleId);
                if (tempPlayer != null && tempGuest.m_nCurVehicleOwnerID != 0)
                {
                    // VehicleData.m_SceneID is set to this value before every AddPassenger call.
                    VehicleData.m_SceneID = 1;
                    VehicleData.AddPassenger(tempGuest.m_RoleId, tempGuest.m_nCurVehicleOwnerID);
                    // A guest whose own ID equals the owner ID is only registered through
                    // AddPassenger; the follow, sync and animation steps apply only to riders
                    // other than the owner.
                    if (tempGuest.m_RoleId != tempGuest.m_nCurVehicleOwnerID)
                    {
                        PlayerBase tempOwnerPlayer = GetAmusementPlayerById(tempGuest.m_nCurVehicleOwnerID);
                        if (tempOwnerPlayer != null &&
                            tempPlayer.MovementMotor != null)
                        {
                            // The rider follows the owner's transform with zero offsets, and
                            // SetPlayerToOcean is then given the owner's position.
                            tempPlayer.MovementMotor.SetFollowTarget(tempOwnerPlayer.transform, 0f, 0f, null);
                            if (CSceneBehaviour.Current != null)
                            {
                                AmusementScene tempScene = CSceneBehaviour.Current.gameObject.GetComponent<AmusementScene>();
                                if (tempScene != null)
                                {
                                    tempScene.SetPlayerToOcean(tempOwnerPlayer.transform.position);
                                }
                            }
                        }

                        PlayerMoveController tempCrtl = tempPlayer.gameObject.GetComponent<PlayerMoveController>();
                        if (tempCrtl != null)
                            tempCrtl.SetSyncMoveInfo(false);
                        if (tempPlayer.RoleStyle != null)
                        {
                            VehicleInfo tempInfo = LoveDance.Client.Data.StaticData.VehicleMgr.GetVehicleInfoByID(tempGuest.m_nCurVehicleID);
                            if (tempInfo != null)
                            {
                                // The animation iterator is driven to its end, one frame per step,
                                // before the loop moves on to the next guest.
                                itor = tempPlayer.RoleStyle.AddVehicleAnimationWithInfo(tempGuest.m_nCurVehicleOwnerID,
                                    tempGuest.m_nCurVehiclePos, tempInfo);
                                while (itor.MoveNext())
                                {
                                    yield return null;
                                }
                            }
                            
                        }                        
                    }
                }
            }
        }
    }
    /// <summary>
    /// 设置所有设备的邀请类型
    /// </summary>
    public static void SetAllDeviceInviteType()
    {
        // Keys are scene item indexes; indexes with no matching item are skipped.
        // CSceneBehaviour.Current must be set, since it is used without a null check.
        foreach (var item in m_DeviceInviteType)
        {
            SceneItem tempItem = CSceneBehaviour.Current.GetSceneObjByIndex(item.Key);
            if (tempItem != null)
            {
                tempItem.InviteType = item.Value;
            }
        }
    }
    /// <summary>
    /// 执行所有的场景物件的状态
    /// </summary>
	public static void DoAllAmusementEvent()
    {
        // Each event goes to the scene object through SendMessage; with DontRequireReceiver, no
        // error is raised if no component handles SetAmusementEvent. The dictionary is then
        // cleared, so events are applied only once.
        foreach (var item in m_EventDic)
        {
            CSceneBehaviour.Current.SendMessage("SetAmusementEvent",item.Value, SendMessageOptions.DontRequireReceiver);
        }
        m_EventDic.Clear();
    }

    /// <summary>
    /// 执行所有的动作
    /// </summary>
    public static void DoAllAmusementAction()
    {
        // Two passes over the stored actions. The first pass updates m_SceneItemState for use (1)
        // and stop-use (2) actions, so the whole occupancy map is already filled before the second
        // pass starts any pose or item behaviour. For example, UseItem(A, 5) and UseItem(B, 5)
        // make map[5] = {A, B} after pass one, so B is already listed when A's behaviour starts.
        int icount = m_ActionList.Count;
        for (int i = 0; i < icount; i++)
        {
            AmusementActionParam action = m_ActionList[i];
            if (action != null)
            {
                // ActionType decides the cast; the cast throws InvalidCastException if the object
                // is not the matching subclass. Types other than 1, 2, 6 and 7 are ignored in both
                // passes.
                if (action.ActionType == 1)
                {
                    AmusementActionParam_UseItem tempActionParam = (AmusementActionParam_UseItem)action;
                    RecordItemUseState(tempActionParam.m_RoleID, tempActionParam.m_ItemIndex);
                }else if(action.ActionType == 2)
                {
                    AmusementActionParam_StopUseItem tempActionParam = (AmusementActionParam_StopUseItem)action;
                    RemoveItemUseState(tempActionParam.m_RoleID);
                }
            }
            else
            {
                Debug.LogError("AmusementData DoAllAmusementAction failed." +
                    "AmusementActionParam can not be null.");
            }
        }
        for (int i = 0; i < icount; i++)
        {
            // Second pass: pose (6), stop pose (7), use item (1) and stop use (2) are sent to the
            // scene in list order.
            AmusementActionParam action = m_ActionList[i];
            if (action != null)
            {
                if (action.ActionType == 6)
                {
                    AmusementActionParam_Pose tempActionParam = (AmusementActionParam_Pose)action;
                    DoActionPose(tempActionParam.m_RoleID, tempActionParam.m_PoseAniID);
                }
                else if (action.ActionType == 7)
                {
                    AmusementActionParam_StopPose tempActionParam = (AmusementActionParam_StopPose)action;
                    StopActionPose(tempActionParam.m_RoleID);
                }
                else if (action.ActionType == 1)
                {
                    AmusementActionParam_UseItem tempActionParam = (AmusementActionParam_UseItem)action;
                    DoActionUseItem(tempActionParam.m_RoleID, tempActionParam.m_ItemIndex, tempActionParam.m_PartnerType,
                        tempActionParam.m_Duration, tempActionParam.m_bIsInviter);
                }
                else if (action.ActionType == 2)
                {
                    AmusementActionParam_StopUseItem tempActionParam = (AmusementActionParam_StopUseItem)action;
                    StopActionUseItem(tempActionParam.m_RoleID);
                }
            }
            else
            {
                Debug.LogError("AmusementData DoAllAmusementAction failed." +
                    "AmusementActionParam can not be null.");
            }
        }
        // Cleared so the same actions are not replayed again.
        m_ActionList.Clear();
    }
    
    /// <summary>
    /// 执行一次姿态动作
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="aniID"></param>
    public static void DoActionPose(uint roleID, int aniID)
    {
        // Does nothing if the guest is unknown or already holds this pose ID; for example, asking
        // for pose 3 twice only plays it once. The animation is played only for a scene player
        // that has a role style and no vehicle, with the boy or girl clip picked by IsBoy. The
        // pose ID is recorded under those same conditions, even when no pose data exists for it.
        AmusementPlayer tempAmusePlayer = GetAmusementGuestById(roleID);
        if (tempAmusePlayer != null && tempAmusePlayer.m_PoseAniID != aniID)
        {
            PlayerBase player = GetAmusementPlayerById(roleID);
            if (player != null && player.RoleStyle != null && !player.RoleStyle.HasVehicle)
            {
                AmusementPoseData poseData = LoveDance.Client.Data.StaticData.AmusementMgr.GetAmusementPoseByID(aniID);
                if (poseData != null)
                {
                    string aniName = player.RoleAttr.IsBoy ? poseData.m_BoyAniName : poseData.m_GirlAniName;
                    player.SendMessage("PlayActionAnimation", aniName, SendMessageOptions.DontRequireReceiver);
                }
                tempAmusePlayer.m_PoseAniID = aniID;
                // m_MeInfo is read without a null check, so it must have been set by
                // SerializeAmusementRoom.
                if (roleID == m_MeInfo.m_RoleId)
                {
                    m_MePoseID = aniID;
                }
            }
        }
    }

    /// <summary>
    /// 执行一次停止姿态动作
    /// </summary>
    /// <param name="roleID"></param>
    public static void StopActionPose(uint roleID)
    {
        // Clears the recorded pose of any known guest, and sends the stop message to the scene
        // object only if one exists.
        AmusementPlayer tempAmusePlayer = GetAmusementGuestById(roleID);
        if (tempAmusePlayer != null)
        {
            PlayerBase player = GetAmusementPlayerById(roleID);
            if (player != null)
            {
                player.SendMessage("StopActionAnimation", SendMessageOptions.DontRequireReceiver);
            }

            tempAmusePlayer.m_PoseAniID = 0;
            if (roleID == m_MeInfo.m_RoleId)
            {
                m_MePoseID = 0;
            }
        }
    }

    /// <summary>
    /// 执行一次使用设备动作
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="itemIndex"></param>
    /// <param name="relationType"></param>
    /// <param name="duration"></param>
    /// <param name="isInviter"></param>
    public static void DoActionUseItem(uint roleID, int itemIndex, byte relationType, float duration,bool isInviter)
	{
        // Does nothing if the guest is unknown or already on this item index. Otherwise it stores
        // the inviter flag, stops the player's movement and sends DoBehaviour to the scene with
        // the Normal state and no finish callback. The item index is recorded even if the player
        // or item was missing. m_SceneItemState is not changed here; RecordItemUseState does that.
        AmusementPlayer tempAmusePlayer = GetAmusementGuestById(roleID);
        if (tempAmusePlayer != null && tempAmusePlayer.m_ItemIndex != itemIndex)
        {
            tempAmusePlayer.m_IsInviter = isInviter;
            PlayerBase player = GetAmusementPlayerById(roleID);
            SceneItem sceneItem = CSceneBehaviour.Current.GetSceneObjByIndex(itemIndex);
            if (player != null && sceneItem != null)
            {
                // MovementMotor is used without a null check here.
                player.MovementMotor.movementDirection = Vector3.zero;
                SceneBehaviourParam param = new SceneBehaviourParam();
                param.m_Player = player;
                param.m_SceneItem = sceneItem;
                param.m_PartnerType = relationType;
                param.m_Duration = duration;
                param.m_ActionState = AmuseActionState.Normal;
                param.m_OnFinish = null;

                if (CSceneBehaviour.Current != null)
                {
                    CSceneBehaviour.Current.SendMessage("DoBehaviour", param, SendMessageOptions.DontRequireReceiver);
                }
            }
            tempAmusePlayer.m_ItemIndex = itemIndex;
            if (roleID == m_MeInfo.m_RoleId)
            {
                m_MeItemIndex = itemIndex;
            }
        }
	}
	
    /// <summary>
    /// 执行一次停止使用设备动作
    /// </summary>
    /// <param name="roleID"></param>
	public static void StopActionUseItem(uint roleID)
	{
        // Finds the item through the guest's stored m_ItemIndex, so this must run before anything
        // else resets that index. It sends StopBehaviour if both objects exist and always sets the
        // index back to 0 for a known guest.
        AmusementPlayer tempAmusePlayer = GetAmusementGuestById(roleID);
        if (tempAmusePlayer != null)
        {
            PlayerBase player = GetAmusementPlayerById(roleID);
            SceneItem sceneItem = CSceneBehaviour.Current.GetSceneObjByIndex(tempAmusePlayer.m_ItemIndex);
            if (player != null && sceneItem != null)
            {
                SceneBehaviourParam param = new SceneBehaviourParam();
                param.m_Player = player;
                param.m_SceneItem = sceneItem;

                if (CSceneBehaviour.Current != null)
                {
                    CSceneBehaviour.Current.SendMessage("StopBehaviour", param, SendMessageOptions.DontRequireReceiver);
                }
            }
            tempAmusePlayer.m_ItemIndex = 0;
            if (roleID == m_MeInfo.m_RoleId)
            {
                m_MeItemIndex = 0;
            }
        }
	}
    /// <summary>
    /// 记录角色使用的设备
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="itemIndex"></param>
    public static void RecordItemUseState(uint roleID, int itemIndex)
    {
        // Adds roleID to the item's list, creating the list on first use; repeats are ignored. For
        // example, Record(7, 2), Record(8, 2), Record(7, 2) leave map[2] = {7, 8}. The role is not
        // removed from any other item here.
        if (!m_SceneItemState.ContainsKey(itemIndex))
        {
            List<uint> tempPlayerstate = new List<uint>();
            tempPlayerstate.Add(roleID);
            m_SceneItemState.Add(itemIndex, tempPlayerstate);
        }
        else
        {
            if (!m_SceneItemState[itemIndex].Contains(roleID))
            {
                m_SceneItemState[itemIndex].Add(roleID);
            }
        }
    }
    /// <summary>
    /// 移除角色使用的设备信息
    /// </summary>
    /// <param name="roleID"></param>
    public static void RemoveItemUseState(uint roleID)
    {
        // Removes the role only from the first item list that contains it, then stops; this relies
        // on a role being on at most one item. Lists that become empty stay in the map. Removing
        // from a value list does not change the dictionary itself, so the foreach remains valid.
        foreach (var item in m_SceneItemState)
        {
            if (item.Value.Contains(roleID))
            {
                item.Value.Remove(roleID);
                break;
            }
        }
    }
    /// <summary>
    /// 获取设备列表当前的使用者
    /// </summary>
    /// <param name="itemIndex"></param>
    /// <param name="roleID"></param>
    /// <returns></returns>
    public static List<uint> GetOtherPlayerOnItem(int itemIndex, uint roleID)
    {
        // Returns a new list each call, with everyone on the item except roleID, or an empty list
        // for an unknown index. For example, map[2] = {7, 8} and roleID 7 give [8].
        List<uint> tempUseList = new List<uint>();
        if (m_SceneItemState.ContainsKey(itemIndex))
        {
            List<uint> tempPlayerstate = m_SceneItemState[itemIndex];
            int tempCount = tempPlayerstate.Count;
            for (int i = 0; i < tempCount; i++)
            {
                uint tempPlayerid = tempPlayerstate[i];
                if (tempPlayerid != roleID)
                {
                    tempUseList.Add(tempPlayerid);
                }
            }
        }
        return tempUseList;
    }
    /// <summary>
    /// 指定玩家是否已经使用该设备
    /// </summary>
    /// <param name="itemIndex"></param>
    /// <param name="roleID"></param>
    /// <returns></returns>
    public static bool IsPlayerOnDevice(int itemIndex, uint roleID)
    {
        // Linear search of the item's list; an unknown item index gives false.
        bool isUseDevice = false;
        if (m_SceneItemState.ContainsKey(itemIndex))
        {
            List<uint> tempPlayerstate = m_SceneItemState[itemIndex];
            int tempCount = tempPlayerstate.Count;
            for (int i = 0; i < tempCount; i++)
            {
                uint tempPlayerId = tempPlayerstate[i];
                if (tempPlayerId == roleID)
                {
                    isUseDevice = true;
                    break;
                }
            }
        }
        return isUseDevice;
    }
    /// <summary>
    /// 检查指定角色在设备上的位置状态，当前总是返回0
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="itemIndex"></param>
    /// <returns></returns>
    public static int CheckPosOnUsedItem(uint roleID, int itemIndex)
    {
        return 0;
    }

    /// <summary>
    /// 通过ID查找娱乐厅角色信息
    /// </summary>
    /// <param name="roleId"></param>
    /// <returns></returns>
    public static AmusementPlayer GetAmusementGuestById(uint roleId)
	{
        // Returns the first guest record whose m_RoleId matches, or null; null entries are logged
        // and skipped.
        AmusementPlayer findAmusePlayer = null;
        int icount = m_GuestList.Count;
        for (int i = 0; i < icount; i++)
        {
            AmusementPlayer tempAmusePlayer = m_GuestList[i];
            if (tempAmusePlayer != null)
            {
                if (tempAmusePlayer.m_RoleId == roleId)
                {
                    findAmusePlayer = tempAmusePlayer;
                    break;
                }
            }
            else
            {
                Debug.LogError("AmusementData AmusementPlayer failed.AmusementPlayer can not be null.");
            }
        }
        return findAmusePlayer;
	}
    /// <summary>
    /// 通过ID查找场景中角色
    /// </summary>
    /// <param name="roleId"></param>
    /// <returns></returns>
    public static PlayerBase GetAmusementPlayerById(uint roleId)
    {
        // Returns the first scene player whose RoleAttr.RoleID matches, or null; null entries,
        // such as failed creations, are logged and skipped.
        PlayerBase findPlayer = null;
        int icount = m_PlayerList.Count;
        for (int i = 0; i < icount; i++)
        {
            PlayerBase player = m_PlayerList[i];
            if (player != null)
            {
                if (player.RoleAttr.RoleID == roleId)
                {
                    findPlayer = player;
                    break;
                }
            }
            else
            {
                Debug.LogError("AmusementData GetAmusementPlayerById failed.PlayerBase can not be null.");
            }
        }
        return findPlayer;
    }

	public static void DismissOldHost(uint roleID)
	{
        // Clears the role's host flag; the room-wide m_IsHost changes only when that role is the
        // main player.
        AmusementPlayer tempAmusePlayer = GetAmusementGuestById(roleID);
        if (tempAmusePlayer != null)
		{
            tempAmusePlayer.m_IsHost = false;
            if (tempAmusePlayer == m_MeInfo )
			{
                m_IsHost = false;
            }
        }
    }

    public static void PromoteNewHost(uint roleID, string pwd)
	{
        // Sets the role's host flag; the password is stored only when the main player becomes
        // host.
        AmusementPlayer temp = GetAmusementGuestById(roleID);
        if (temp != null)
		{
            temp.m_IsHost = true;
            if (temp == m_MeInfo )
			{
                m_IsHost = true;
                m_RoomPwd = pwd;
            }
        }
    }

	public static void ChangeAmusementRoomInfo(string roomName, string roomPwd, bool hasPwd)
	{
		// Overwrites all three room settings together; m_IsHost and the player lists are
		// untouched.
		m_RoomName	= roomName;
		m_RoomPwd	= roomPwd;
		m_HasPwd	= hasPwd;
	}

	public static void SyncAmusementItem(int itemIndex, float posX, float posY, float posZ, float ort)
	{
        // ort is a yaw in degrees about world up, since Quaternion.Euler takes degrees; for
        // example, 90 turns the item's forward axis to +X. Unknown item indexes are ignored.
        SceneItem sceneItem = CSceneBehaviour.Current.GetSceneObjByIndex(itemIndex);
        if (sceneItem != null)
        {
            sceneItem.transform.position = new Vector3(posX, posY, posZ);
            sceneItem.transform.rotation = Quaternion.Euler(Vector3.up * ort);
        }
	}


	public static void ShowPlayerTitle(bool bShow)
	{
        // Null players and players without a title are skipped.
        for (int i = 0; i < m_PlayerList.Count; i++)
        {
            PlayerBase temp = m_PlayerList[i];
            if (temp != null && temp.RoleTitle != null)
            {
                temp.RoleTitle.EnableTitle(bShow);
            }
        }
	}

    public static IEnumerator QuitAmusementRoom(byte quitType, uint kickerId, RoomQuitToOther quitId)
    {
        // Waits while a room is being created, builds the return data, tears the room down and
        // then goes to the destination chosen by quitId.
        while (m_IsCreatingRoom)
        {
            yield return null;
        }
        BackToWorldData dataBTW = new BackToWorldData();
        dataBTW.m_strTips = QuitTips(quitType);
        // For host and VIP kicks, the kicker's name and VIP details are read from the guest list
        // while it still exists.
        if (quitType == 1 || quitType == 4)// VIP 被踢
        {
            AmusementPlayer kicker = GetAmusementGuestById(kickerId);
            if (kicker != null)
            {
                dataBTW.m_nRoleID = kicker.m_RoleId;
                dataBTW.m_strRoleName = kicker.m_RoleName;
                dataBTW.m_bIsVIP = kicker.m_IsVIP;
                dataBTW.m_nVIPLevel = kicker.m_VIPLevel;
            }
        }
        // Must come after the kicker lookup above, because it clears m_GuestList.
        DestroyRoom();
        if (quitId == RoomQuitToOther.AmusementHall)
        {
            IEnumerator itor = MainLogic.BackToWorld(UIFlag.UI_AmusementHall, dataBTW);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else if (quitId == RoomQuitToOther.ConstellationHall)
        {
            // Sends the lobby request and starts waiting for the success or failure reply; unlike
            // the other branches, this coroutine does not wait for the result.
            GameMsg_C2S_EnterConstellationLobby msg = new GameMsg_C2S_EnterConstellationLobby();
            NetworkMgr.SendMsg(msg);
            MsgWaitControl.StartWaiting(new GameMsgType[] { 
                GameMsgType.MSG_S2C_EnterConstellationLobbySuc,
                GameMsgType.MSG_S2C_EnterConstellationLobbyFail});
        }
        else if (quitId == RoomQuitToOther.World)
        {
            IEnumerator itor = MainLogic.BackToWorld(UIFlag.UI_World, dataBTW);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else if (quitId == RoomQuitToOther.Lantern)
        {
            MainLogic.RequestGoToLantern();
        }
    }

    public static void DestroyRoom()
    {
        // Resets the room fields and queues, detaches the scene camera and tears down the players.
        // m_RoomCapacity and m_RoomType are not reset here; SerializeAmusementRoom overwrites them
        // for the next room.
        m_RoomId = 0;
        m_SceneId = 0;
        m_TitelID = 0;
        m_RoomName = string.Empty;
        m_HasPwd = false;
        m_RoomPwd = string.Empty;
        m_IsHost = false;
        m_MeItemIndex = 0;
        m_MePoseID = 0;
        m_ActionList.Clear();
        m_SceneItemState.Clear();
        m_EventDic.Clear();
        m_DeviceInviteType.Clear();
        m_IsCreatingRoom = false;
        m_ReadyPrepareRoom = false;
        // The camera control is moved to the scene root before the players are torn down.
        CSceneCamera tempCamera = null;
        if (CSceneBehaviour.Current != null)
        {
            tempCamera = CSceneBehaviour.Current.CameraControl;
        }
        if (tempCamera != null)
        {
            tempCamera.transform.parent = null;
        }
        DestroyAmusementPlayer();
    }

    static string QuitTips(byte quitType)
    {
        // Maps quitType 2, 1 and 4 to tip strings; any other value, such as 3, gives an empty
        // string.
        string quitTips = string.Empty;
        if (quitType == 2)//房间不存在
        {
            quitTips = "RoomKick_NoRoom";
        }
        else if (quitType == 1)// 房主踢人
        {
            quitTips = "RoomKick_HostKick";
        }
        else if (quitType == 4) //  VIP 被踢
        {
            quitTips = "RoomKick_KickedByVIP"; // “被VIP踢出房间”
        }
        return quitTips;
    }

    static void DestroyAmusementPlayer()
    {
        // Forgets the main player's record and all guests. Every non-main player is destroyed over
        // later frames, while the main player is kept and reset for the world: detached, moved to
        // the origin, given the default move type, with its bubble hidden, vehicle state cleared
        // and pet layer set back to Pet.
        m_MeInfo = null;
        m_GuestList.Clear();
        for (int i = 0; i < m_PlayerList.Count; i++)
        {
            if (m_PlayerList[i] != null)
            {
                if (!CommonLogicData.IsMainPlayer(m_PlayerList[i].RoleAttr.RoleID))
                {
                    PlayerBase tempPlayer = m_PlayerList[i];
                    // The entry is set to null before its destroy coroutine starts, so nothing
                    // reads it from the list while it is being destroyed.
                    m_PlayerList[i] = null;
                    MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayer(tempPlayer));
                }
                else
                {
                    m_PlayerList[i].transform.parent = null;
                    m_PlayerList[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    m_PlayerList[i].transform.position = Vector3.zero;
                    m_PlayerList[i].PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;
                    m_PlayerList[i].HideChatBubble();
                    VehicleData.QuitRoomUnloard();
                    VehicleData.QuitRoom(2);

                    Pet mePet = PetData.GetPlayerEquipedPet(m_PlayerList[i].RoleAttr.RoleID);
                    if(mePet != null)
                    {
                        mePet.RefreshPetLayer(GameLayer.Pet);
                    }
                }
            }
        }
        m_PlayerList.Clear();
    }

    /// <summary>
    /// 执行状态中的动作
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="itemIndex"></param>
    /// <param name="relationType"></param>
    /// <param name="state"></param>
    /// <param name="finish"></param>
    public static void DoActionChangeState(uint roleID, int itemIndex, byte relationType, float duration,
                                          AmuseActionState state, SceneBehaviourParam.OnFinished finish, object finishData = null)
    {
        // Like DoActionUseItem but without the same-item check: it sends DoState with the caller's
        // state, callback and data, and does not change m_IsInviter. The item index is recorded
        // for any known guest, even if the player or item was missing. m_MeInfo must be non-null
        // here.
        AmusementPlayer tempAmusePlayer = GetAmusementGuestById(roleID);
        if (tempAmusePlayer != null)
        {
            PlayerBase player = GetAmusementPlayerById(roleID);
            SceneItem sceneItem = CSceneBehaviour.Current.GetSceneObjByIndex(itemIndex);
            if (player != null && sceneItem != null)
            {
                player.MovementMotor.movementDirection = Vector3.zero;
                SceneBehaviourParam param = new SceneBehaviourParam();
                param.m_Player = player;
                param.m_SceneItem = sceneItem;
                param.m_PartnerType = relationType;
                param.m_Duration = duration;
                param.m_ActionState = state;
                param.m_OnFinish = finish;
                param.m_FinishData = finishData;

                if (CSceneBehaviour.Current != null)
                {
                    CSceneBehaviour.Current.SendMessage("DoState", param, SendMessageOptions.DontRequireReceiver);
                }
            }
            tempAmusePlayer.m_ItemIndex = itemIndex;
            if (roleID == m_MeInfo.m_RoleId)
            {
                m_MeItemIndex = itemIndex;
            }
        }
    }

    /// <summary>
    /// 角色改名
    /// </summary>
    /// <param name="msg"></param>
    public static void OnChangeName(GameMsg_S2C_ChangeRoleName msg)
    {
        // Updates every guest record with that role ID, not only the first; scene objects are not
        // touched here.
        int icount = m_GuestList.Count;
        for (int i = 0; i < icount; i++)
        {
            if (m_GuestList[i] != null && m_GuestList[i].m_RoleId == msg.m_nRoleId)
            {
                m_GuestList[i].m_RoleName = msg.m_str;
            }
        }
    }
    /// <summary>
    /// 玩家离开的时候删除玩家和宠物
    /// </summary>
    /// <param name="player"></param>
    /// <returns></returns>
    public static IEnumerator DestoryPlayer(PlayerBase player)
    {
        // Destroys the player first, then its pets; the role ID is read after DestroyPlayer has
        // finished.
        IEnumerator itor = player.DestroyPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = PetData.DestoryPlayerPets(player.RoleAttr.RoleID);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }
}
