/*
 * Keeps the client's state for the current wedding room in static fields, shared by every caller
 * until DestroyRoom resets it. SerializeWeddingRoom fills it from the server's whole-room info.
 * EnterPlayer, QuitPlayer and CreateNPCMinister keep the guest records (m_GuestList) and their
 * logic players (m_WeddingPlayer) in step, and each record links to its player through m_Player.
 * Coroutines build player and pet physics, seat vehicle passengers and copy players onto swapped
 * models, which are kept in m_WeddingInPlayer. Lookups scan the lists by role ID. Teardown
 * destroys other players asynchronously on MainCoroutine, while the main player is kept and reset.
 */
using UnityEngine;
using LoveDance.Client.Network.Wedding;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Logic;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Vehicle;
using LoveDance.Client.Data.GeneEffect;
using LoveDance.Client.Network.Player;

/// <summary>
/// 存放我的婚礼房间本地数据
/// </summary>
public class MyWeddingRoomData
{
    public static uint m_WeddingRoomId = 0;                                                 // 婚礼房间ID
    public static string m_WeddingRoomName = string.Empty;                                  // 婚礼房间名称
    public static uint m_GroomId = 0;                                                       // 新郎ID
    public static uint m_BrideId = 0;                                                       // 新娘ID
    public static bool m_HasPwd = false;                                                    // 是否需要验证密码
    public static string m_WeddingRoomPwd = string.Empty;                                   // 婚礼房间密码
    public static bool m_IsHost = false;                                                    // 是否是房主
    public static byte m_WeddingType = 0;                                                   // 婚礼方式
    public static float m_WeddingTimeRemain = 0.0f;                                         // 婚礼剩余时间
    public static uint m_PairID = 0;                                                        // 情侣Id
    /// <summary>
    /// ReleaseEffect uses this value to find the name of the loaded effect to release, and zeroes
    /// it only after that.
    /// </summary>
    public static uint m_nBlessValue = 0;                                                       // 婚礼房间的祝福值
    public static GameObject m_WeddingEffect = null;                                            // 婚礼光环

    /// <summary>
    /// Set by SerializeWeddingRoom to the guest whose role ID is the main player's; cleared by
    /// DestroyWeddingOutPlayer.
    /// </summary>
    public static WeddingRoomPlayer m_MeInfo = null;                                        // 我在婚礼房间的数据
    /// <summary>
    /// Guest records and logic players are added together, and each record's m_Player points at its
    /// entry in m_WeddingPlayer.
    /// </summary>
    public static List<WeddingRoomPlayer> m_GuestList = new List<WeddingRoomPlayer>();      // 宾客列表
    public static List<PlayerBase> m_WeddingPlayer = new List<PlayerBase>();                // 婚礼房间内的玩家
    public static List<PlayerBase> m_WeddingInPlayer = new List<PlayerBase>();              // 已更换外观的玩家
    /// <summary>
    /// QuitRoom waits in a loop until this is false; DestroyRoom resets it.
    /// </summary>
    public static bool m_IsCreatingRoom = false;                                            // 是否通知了服务器创建房间
    public static bool m_StartWedding = false;                                              // 婚礼是否开始

    /// <summary>
    /// Copies the room fields and appends every guest and its logic player. The lists are appended
    /// to, not cleared, so they must already be empty. m_nBlessValue is not set here.
    /// </summary>
    public static void SerializeWeddingRoom(WeddingRoomWholeInfo roomInfo)
    {
        m_WeddingRoomId = roomInfo.m_nRoomID;
        m_WeddingRoomName = roomInfo.m_strRoomName;
        m_GroomId = roomInfo.m_nGroomID;
        m_BrideId = roomInfo.m_nBrideID;
        m_HasPwd = roomInfo.m_bHasPwd;
        m_WeddingRoomPwd = roomInfo.m_strRoomPwd;
        m_IsHost = roomInfo.m_bIsHost;
        m_WeddingType = roomInfo.m_nWeddingType;
        m_WeddingTimeRemain = roomInfo.m_nWeddingTimeRemain;
        m_PairID = roomInfo.m_nPairID;
        for (int i = 0; i < roomInfo.m_GuestList.Count; ++i)
        {
            WeddingRoomPlayer curGuest = roomInfo.m_GuestList[i];
            m_GuestList.Add(curGuest);
            // A role ID of 0 is never taken as the main player.
            if (curGuest.m_RoleId > 0 && CommonLogicData.IsMainPlayer(curGuest.m_RoleId))
            {
                m_MeInfo = curGuest;
            }
            PlayerBase player = null;
            // A reference comparison, so only the record matched as m_MeInfo reuses the existing
            // main player; every other guest gets a newly created logic player and pet logic.
            if (m_MeInfo == curGuest)
            {
                player = CommonLogicData.MainPlayer;
                PetData.RefashPlayerEquipedPetLayer(player.RoleAttr.RoleID, GameLayer.Player);
            }
            else 
            {
                player = PlayerManager.CreateLogic(curGuest.GetBriefAttr(), true, curGuest.m_ItemPacket, curGuest.m_GenePacket);
                PetData.CreatePlayerPetLogic(curGuest.m_PlayerPet, player.RoleAttr.RoleID, player.RoleAttr.RoleName);
            }
            if (player != null)
            {
                // Position, orientation and move type come from the guest record, for both the
                // main player and the others.
                player.RoleAttr.RolePosition = new Vector3(curGuest.m_fPosX, curGuest.m_fPosY, curGuest.m_fPosZ);
                player.RoleAttr.RoleOrient = curGuest.m_fOrient;
                player.PlayerMoveType = (PlayerMoveType)curGuest.m_nMoveType;
            }
            // Added in the same loop step as the guest record, so both lists keep the same order.
            m_WeddingPlayer.Add(player);
            curGuest.m_Player = player;
        }
    }

    // 有新玩家进入房间
    public static IEnumerator EnterPlayer(WeddingRoomPlayer guest)
    {
        // The guest and player are registered before any yield, so lookups by role ID find them
        // while physics are still being built.
        m_GuestList.Add(guest);
        PlayerBase player = PlayerManager.CreateLogic(guest.GetBriefAttr(), true, guest.m_ItemPacket, guest.m_GenePacket);
        PetData.CreatePlayerPetLogic(guest.m_PlayerPet, player.RoleAttr.RoleID, player.RoleAttr.RoleName);
        if (player != null)
        {
            player.RoleAttr.RolePosition = new Vector3(guest.m_fPosX, guest.m_fPosY, guest.m_fPosZ);
            player.RoleAttr.RoleOrient = guest.m_fOrient;
            player.PlayerMoveType = (PlayerMoveType)guest.m_nMoveType;
        }
        m_WeddingPlayer.Add(player);
        guest.m_Player = player;

        // 场景创建的时候需要为玩家准备物理
        if (CSceneBehaviour.Current != null)
        {
            // The WeddingOutScene component on the current scene object is reused, and added only if
            // missing; it is what places the new player in the scene.
            WeddingOutScene weddingScene = CSceneBehaviour.Current.gameObject.GetComponent<WeddingOutScene>();
            if (weddingScene == null)
            {
                weddingScene = CSceneBehaviour.Current.gameObject.AddComponent<WeddingOutScene>();
            }
            if (weddingScene != null)
            {
                //物理
                IEnumerator itor = player.CreatePhysics(true, PhysicsType.Player);
                // Nested coroutines are driven by hand, one frame per step. Player physics finish
                // before pet physics start.
                while (itor.MoveNext())
                {
                    yield return null;
                }
                itor = PetData.CreatePlayerPetPhysics(player.RoleAttr.RoleID, GameLayer.Player);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                //场景
                weddingScene.NewPlayerEnter(guest, player);
                player.RoleTitle.SetWeddingPlayerType(guest.m_PlayerType, guest.m_RoleName);
            }
        }
    }

    // 更新玩家宠物
    public static void UpdatePlayerPet(uint roleID, PlayerStyleType styleType)
    {
        // Returns at once when the role has no equipped pet. The pet is only placed and restyled
        // if the role is also a player in this room.
        Pet pet = PetData.GetPlayerEquipedPet(roleID);
        if (pet == null) return;
        PetData.RefashPlayerEquipedPetLayer(roleID, GameLayer.Player);
        PlayerBase temp = MyWeddingRoomData.GetWeddingPlayerById(roleID);
        if (temp != null)
        {
            // The pet is put at the player's position plus the shared pet offset and given the
            // player's rotation.
            pet.SetPetPosition(temp.transform.position + CommonDef.PET_POSITION_OFFSET);
            pet.transform.rotation = temp.transform.rotation;
            pet.CurrentStyle = styleType;
        }
    } 

    // 创建婚礼神父
    public static WeddingRoomPlayer CreateNPCMinister()
    {
        // Builds the minister record locally, with type, male sex and a localized name. It is
        // registered in both lists like a real guest and gets a logic player, but no physics;
        // those come from CreateAllWeddingPlayer.
        WeddingRoomPlayer minister = new WeddingRoomPlayer();
        // UI显示用
        minister.m_PlayerType = (byte)WeddingPlayerType.Minister;
        minister.m_RoleSex = (byte)Sex_Type.Male;
        // 人物模型和骨骼用
        minister.m_RoleName = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Wedding_MinisterName");     
        m_GuestList.Add(minister);
        PlayerBase ministerBase = PlayerManager.CreateLogic(minister.GetBriefAttr(), true, minister.m_ItemPacket, minister.m_GenePacket);
        m_WeddingPlayer.Add(ministerBase);
        minister.m_Player = ministerBase;
        return minister;
    }

    // 玩家退出婚礼房间
    public static void QuitPlayer(uint roleId)
    {
        // The record and the player are each looked up and removed on their own, so either may be
        // absent. VehicleData is told the role left in every case.
        WeddingRoomPlayer guest = GetWeddingGuestById(roleId);
        if (guest != null) 
        {
            m_GuestList.Remove(guest);
        }
        PlayerBase player = GetWeddingPlayerById(roleId);
        if (player != null)
        {
            m_WeddingPlayer.Remove(player);

            // Destruction runs on MainCoroutine, so this method returns before the player is gone.
            MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayerAsync(player));
        }
        VehicleData.PlayerQuitRoom(roleId);
    }

    /// <summary>
    /// Destroys the player over several frames, then destroys its pets. Pets are skipped when the
    /// role is the main player, or when no main player with attributes exists.
    /// </summary>
    private static IEnumerator DestoryPlayerAsync(PlayerBase newPlayer)
    {
        IEnumerator itor = newPlayer.DestroyPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }
        //退出房间时判断主玩家是否有宠物，再决定删除
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null && mainPlayer.RoleAttr != null && !CommonLogicData.IsMainPlayer(newPlayer.RoleAttr.RoleID))
        {
            itor = PetData.DestoryPlayerPets(newPlayer.RoleAttr.RoleID);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }
    //创建所有的玩家的物理
    public static IEnumerator CreateAllWeddingPlayer()
    {
        List<IEnumerator> createlist = new List<IEnumerator>();
        int weddingCount = MyWeddingRoomData.m_WeddingPlayer.Count;
        for (int i = 0; i < weddingCount; i++)
        {
            PlayerBase player = MyWeddingRoomData.m_WeddingPlayer[i];
            if (player != null)
            {
                if (!CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
                {
                    IEnumerator itor = player.CreatePhysics(true, PhysicsType.Player);
                    createlist.Add(itor);

                    itor = PetData.CreatePlayerPetPhysics(player.RoleAttr.RoleID, GameLayer.Player);
                    createlist.Add(itor);
                }
            }
            else
            {
                Debug.LogError("MyWeddingRoomData CreateAllWeddingPlayer failed.PlayerBase can not be null.");
            }
        }

        // The yield comes before the first MoveNext, so nothing is advanced in the frame this loop
        // starts. Finished enumerators are removed from the list.
        while (createlist.Count != 0)
        {
            yield return null;

            for (int i = 0; i < createlist.Count; )
            {
                if (!createlist[i].MoveNext())
                {
                    createlist.RemoveAt(i);
                }
                i++;
            }
        }

        // Titles are looked up through each guest's role ID. Guests without a matching player, or
        // whose player has no title, are passed over.
        int listCount = MyWeddingRoomData.m_GuestList.Count;
        for (int i = 0; i < listCount; i++)
        {
            WeddingRoomPlayer guest = MyWeddingRoomData.m_GuestList[i];
            if (guest != null)
            {
                PlayerBase player = GetWeddingPlayerById(guest.m_RoleId);
                if (player != null && player.RoleTitle != null)
                {
                    player.RoleTitle.SetWeddingPlayerType(guest.m_PlayerType, guest.m_RoleName);
                }
            }
            else
            {
                Debug.LogError("MyWeddingRoomData CreateAllWeddingPlayer failed.WeddingRoomPlayer can not be null.");
            }
        }
    }

    //检测所有人物如果有车
    public static IEnumerator CheckAllWeddingPlayerVehicle()
    {
        IEnumerator itorTmp = null;

        for (int i = 0; i < MyWeddingRoomData.m_GuestList.Count; i++)
        {
            WeddingRoomPlayer tempGuest = MyWeddingRoomData.m_GuestList[i];
            if (tempGuest != null)
            {
                PlayerBase tempPlayer = GetWeddingPlayerById(tempGuest.m_RoleId);
                if (tempPlayer != null)
                {
                    if (tempGuest.m_nCurVehicleOwnerID != 0)
                    {
                        // The scene ID is set to 0 before each AddPassenger call.
                        VehicleData.m_SceneID = 0;
                        VehicleData.AddPassenger(tempGuest.m_RoleId, tempGuest.m_nCurVehicleOwnerID);
                        if (tempGuest.m_RoleId != tempGuest.m_nCurVehicleOwnerID)
                        {
                            PlayerBase tempOwnerPlayer = GetWeddingPlayerById(tempGuest.m_nCurVehicleOwnerID);
                            if (tempOwnerPlayer != null)
                            {
                                if (tempPlayer.MovementMotor != null)
                                {
                                    tempPlayer.MovementMotor.SetFollowTarget(tempOwnerPlayer.transform, 0.0f, 0.0f, null);
                                }
                            }
                            PlayerMoveController tempCrtl = tempPlayer.gameObject.GetComponent<PlayerMoveController>();
                            if (tempCrtl != null)
                            {
                                tempCrtl.SetSyncMoveInfo(false);
                            }
                            if (tempPlayer.RoleStyle != null)
                            {
                                VehicleInfo tempInfo = VehicleMgr.GetVehicleInfoByID(tempGuest.m_nCurVehicleID);
                                if (tempInfo != null)
                                {
                                    itorTmp = tempPlayer.RoleStyle.AddVehicleAnimationWithInfo(tempGuest.m_nCurVehicleOwnerID, tempGuest.m_nCurVehiclePos, tempInfo);
                                    while (itorTmp.MoveNext())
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
    }

    /// <summary>
    /// Returns the first record with the role ID, or null when none matches. Null entries are
    /// logged and skipped.
    /// </summary>
    public static WeddingRoomPlayer GetWeddingGuestById(uint roleId)
    {
        WeddingRoomPlayer guest = null;
        int count = MyWeddingRoomData.m_GuestList.Count;
        for (int i = 0; i < count; i++)
        {
            WeddingRoomPlayer tempGuest = MyWeddingRoomData.m_GuestList[i];
            if (tempGuest != null)
            {
                if (tempGuest.m_RoleId == roleId)
                {
                    guest = tempGuest;
                    break;
                }
            }
            else
            {
                Debug.LogError("MyWeddingRoomData GetWeddingGuestById failed.WeddingRoomPlayer can not be null.");
            }
        }
        return guest;
    }

    // 根据roleID获取逻辑玩家
    public static PlayerBase GetWeddingPlayerById(uint roleId)
    {
        PlayerBase player = null;
        int count = MyWeddingRoomData.m_WeddingPlayer.Count;
        for (int i = 0; i < count; i++)
        {
            PlayerBase tempPlayer = MyWeddingRoomData.m_WeddingPlayer[i];
            if (tempPlayer != null)
            {
                if (tempPlayer.RoleAttr.RoleID == roleId)
                {
                    player = tempPlayer;
                    break;
                }
                
            }
            else
            {
                Debug.LogError("MyWeddingRoomData GetWeddingPlayerById failed.PlayerBase can not be null.");
            }
            
        }
        return player;
    }
    // 判断新郎是否在房间
    public static bool IsGroomInRoom()
    {
        bool bInRoom = false;
        WeddingRoomPlayer groom = GetWeddingGuestById(m_GroomId);
        if (groom != null)
        {
            bInRoom = true;
        }
        return bInRoom;
    }
    // 判断新娘是否在房间
    public static bool IsBrideInRoom()
    {
        bool bInRoom = false;
        WeddingRoomPlayer bride = GetWeddingGuestById(m_BrideId);
        if (bride != null)
        {
            bInRoom = true;
        }
        return bInRoom;
    }

    //存在 宾客数量 和 房间玩家数量 概念不同
    // 获取房间内宾客数量
    public static int GetGuestCount()
    {
        int count = m_GuestList.Count;
        if (IsGroomInRoom())
        {
            count -= 1;
        }
        if (IsBrideInRoom())
        {
            count -= 1;
        }
        return count;
    }
    //更改房间密码
    public static void ChangeWeddingRoomPwd(string roomPwd)
    {
        if (!string.IsNullOrEmpty(roomPwd))
        {
            m_HasPwd = true;
        }
        else
        {
            m_HasPwd = false;
        }
        m_WeddingRoomPwd = roomPwd;
    }
    //设置婚礼玩家类型
    public static void SetWeddingPlayerType(uint roleId, byte type)
    {
        WeddingRoomPlayer guest = GetWeddingGuestById(roleId);
        if (guest != null)
        {
            guest.m_PlayerType = type;
        }
        PlayerBase player = GetWeddingPlayerById(roleId);
        if (player != null && player.RoleTitle != null)
        {
            player.RoleTitle.SetWeddingPlayerType(type, player.RoleAttr.RoleName);
        }
    }
    //隐藏房间内玩家聊天气泡
    public static void HidePlayerChatBubble()
    {
        for (int index = 0; index < m_WeddingPlayer.Count; index++)
        {
            m_WeddingPlayer[index].HideChatBubble();
        }
    }

    // 婚礼开始
    public static void WeddingStart()
    {
        m_StartWedding = true;
    }

    // 婚礼结束
    public static void WeddingEnd()
    {
        m_StartWedding = false;
    }

    /// <summary>
    /// Clears the couple, host flag and remaining time, and turns every guest back into a Guest
    /// type. Room ID, name and both lists are kept.
    /// </summary>
    public static void WeddingRoomNotValid()
    {
        m_GroomId = 0;
        m_BrideId = 0;
        m_IsHost = false;
        m_WeddingTimeRemain = 0.0f;
        int count = MyWeddingRoomData.m_GuestList.Count;
        for (int i = 0; i < count; i++)
        {
            WeddingRoomPlayer tempGuest = MyWeddingRoomData.m_GuestList[i];
            if(tempGuest != null)
            {
                SetWeddingPlayerType(tempGuest.m_RoleId, (byte)WeddingPlayerType.Guest);
            }
            else
            {
                Debug.LogError("MyWeddingRoomData WeddingRoomNotValid failed.WeddingRoomPlayer can not be null.");
            }
        }
    }

    /// <summary>
    /// Waits until room creation is no longer pending, destroys the room state, then returns to the
    /// world.
    /// </summary>
    public static IEnumerator QuitRoom(EWeddingRoomQuitTo hallId)
    {
        while (m_IsCreatingRoom)
        {
            yield return null;
        }
        BackToWorldData dataBTW = new BackToWorldData();
        DestroyRoom();
        UIFlag backToFlag = UIFlag.None;
        // Any other quit target leaves the flag as UIFlag.None.
        if (hallId == EWeddingRoomQuitTo.QuitTo_WeddingHall)
        {
            backToFlag = UIFlag.UI_WeddingHall;
        }
        else if (hallId == EWeddingRoomQuitTo.QuitTo_LanternWorld)
        {
            backToFlag = UIFlag.UI_LanternWorld;
        }

        IEnumerator itor = MainLogic.BackToWorld(backToFlag, dataBTW);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Resets every room field, then tears down players and releases the effect. ReleaseEffect runs
    /// last and still reads m_nBlessValue, which is not cleared before it.
    /// </summary>
    public static void DestroyRoom()
    {
        m_WeddingRoomId = 0;
        m_WeddingRoomName = string.Empty;
        m_GroomId = 0;
        m_BrideId = 0;
        m_HasPwd = false;
        m_WeddingRoomPwd = string.Empty;
        m_IsHost = false;
        m_WeddingType = 0;
        m_WeddingTimeRemain = 0.0f;
        m_IsCreatingRoom = false;
        m_StartWedding = false;

        DestroyWeddingOutPlayer();
        DestroyWeddingInPlayer();
        ReleaseEffect();
    }

    /// <summary>
    /// Clears the records and m_MeInfo first. Other players are destroyed asynchronously, each slot
    /// nulled before its coroutine starts. The main player is kept, and its normal name title,
    /// origin position, zero rotation, default move type and vehicle state are restored, and its
    /// pet is placed beside it.
    /// </summary>
    public static void DestroyWeddingOutPlayer()
    {
        m_MeInfo = null;
        m_GuestList.Clear();

        for(int i = 0; i < m_WeddingPlayer.Count; ++i)
        {
            if(m_WeddingPlayer[i] != null)
            {
                // 判断是否是mainPlayer
                bool isMainPlayer = CommonLogicData.IsMainPlayer(m_WeddingPlayer[i].RoleAttr.RoleID);
                if(!isMainPlayer)
                {
                    PlayerBase destoryPlayer = m_WeddingPlayer[i];
                    m_WeddingPlayer[i] = null;
                    MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayerAsync(destoryPlayer));

                }
                else
                {
                    
                    m_WeddingPlayer[i].RoleTitle.SetPlayerName(m_WeddingPlayer[i].RoleAttr.RoleName, isMainPlayer);
                    m_WeddingPlayer[i].transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                    m_WeddingPlayer[i].transform.position = Vector3.zero;
                    m_WeddingPlayer[i].PlayerMoveType = LoveDance.Client.Network.SystemSetting.SystemManager.SysMgr.m_DefPlayerMoveType;
                    m_WeddingPlayer[i].HideChatBubble();
                    VehicleData.QuitRoomUnloard();
                    VehicleData.QuitRoom(0);
                    
                    Pet playerpet = PetData.GetPlayerEquipedPet(m_WeddingPlayer[i].RoleAttr.RoleID);
                    if (playerpet != null)
                    {
                        playerpet.transform.position = m_WeddingPlayer[i].transform.position + CommonDef.PET_POSITION_OFFSET;
                        playerpet.transform.rotation = m_WeddingPlayer[i].transform.rotation;
                    }
                }
            }
        }
        m_WeddingPlayer.Clear();
    }

    /// <summary>
    /// Every copied player is destroyed asynchronously and the list is emptied; the main player is
    /// not singled out here.
    /// </summary>
    public static void DestroyWeddingInPlayer()
    {
        for (int i =0; i < m_WeddingInPlayer.Count; i++)
        {
            PlayerBase delPlayer = m_WeddingInPlayer[i];
            m_WeddingInPlayer[i] = null;
            
            MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayerAsync(delPlayer));
        }
        m_WeddingInPlayer.Clear();
    }

    // 有玩家离开婚礼房间,断线重连时调用
    public static IEnumerator DestroyPlayer(WeddingRoomPlayer guest)
    {
        if (guest != null)
        {            
            PlayerBase srcPlayer = (PlayerBase)guest.m_Player;
            if (srcPlayer != null && !CommonLogicData.IsMainPlayer(srcPlayer.RoleAttr.RoleID))
            {
                m_WeddingPlayer.Remove(srcPlayer);
                guest.m_Player = null;

                IEnumerator itor = DestoryPlayerAsync(srcPlayer);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    //控制房间内玩家名字是否显示
    public static void ShowPlayerTitle(bool bShow)
    {
        int count = m_WeddingInPlayer.Count;
        for (int i = 0; i < count; i++)
        {
            PlayerBase playerBase = m_WeddingInPlayer[i];
            if (playerBase != null && playerBase.RoleTitle != null)
            {
                playerBase.RoleTitle.EnableTitle(bShow);
            }

        }
    }

    // 更换玩家模型
    public static IEnumerator ReplacePlayer(WeddingRoomPlayer guest, GameObject targetGO, PhysicsType pType)
    {
        PlayerBase tempPlayer = (PlayerBase)guest.m_Player;
        PlayerBase player = PlayerManager.CopyLogic(tempPlayer, targetGO);

        if (player != null)
        {
            IEnumerator itor = player.CreatePhysics(true, pType);
            while (itor.MoveNext())
            {
                yield return null;
            }
            if (player.RoleTitle != null)
            {
                player.RoleTitle.SetWeddingPlayerType(guest.m_PlayerType, guest.m_RoleName);
            }
            player.transform.localScale = Vector3.one;
            if (guest.m_PlayerType == (byte)WeddingPlayerType.Groom ||
                guest.m_PlayerType == (byte)WeddingPlayerType.Bride ||
                guest.m_PlayerType == (byte)WeddingPlayerType.Minister)
            {
                itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_LeftHand, true, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_RightHand, true, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Shoulders, true, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Wing, true, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Hip, true, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                if (player.RoleGene != null)
                {
                    Dictionary<ushort, LoveDance.Client.Network.Gene.GeneData> allGene = player.RoleGene.AllGene;
	                // AllGene is enumerated across yields; Dictionary enumeration throws if the
	                // dictionary changes while this loop is suspended.
	                foreach (KeyValuePair<ushort, LoveDance.Client.Network.Gene.GeneData> kvp in allGene)
	                {
		                itor = player.UnloadEffectPartAsync(kvp.Key, false);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
	                }
                }
                itor = player.UnloadVehicleAsync(false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        MyWeddingRoomData.m_WeddingInPlayer.Add(player);
    }

    //别人改名次 需要做改名次替换
    public static void OnChangeName(GameMsg_S2C_ChangeRoleName msg)
    {
        int cout = m_GuestList.Count;
        for (int i = 0;i<cout;i++)
        {
            if (m_GuestList[i] != null &&  m_GuestList[i].m_RoleId == msg.m_nRoleId)
            {
                m_GuestList[i].m_RoleName = msg.m_str;
            }
               
        }
    }

    private static void ReleaseEffect()
    {
        if (m_WeddingEffect != null)
        {
            // The field is cleared before Destroy. When no effect exists, m_nBlessValue is left
            // unchanged.
            GameObject effect = m_WeddingEffect;
            m_WeddingEffect = null;
            UnityEngine.GameObject.Destroy(effect);

            CWeddingSceneEffectInfo info = LoveDance.Client.Data.StaticData.EffectInfoMgr.GetWeddingSceneEffectInfoByBlessValue(m_nBlessValue);
            if (info != null)
            {
                EffectLoader.ReleaseEffect(info.m_EffectName);
            }

            m_nBlessValue = 0;
        }
    }
}
