/*
 * Keeps the client-side state of a dance group ceremony room in static fields and builds and tears
 * down the players shown in it. SyncGroupCeremonyState stores the group's ceremony status, and
 * SerializeCeremonyRoom rebuilds every list from a full room snapshot and creates logic players
 * only for the local player, the applicant and the rookies. CreateAllCeremonyPlayer then loads
 * their physics as a coroutine. EnterCeremonyPlayer, SyncRookie and QuitCeremonyPlayer patch those
 * lists for each later change. QuitCeremonyRoom or DestroyWholeRoom reset the data through
 * DestroyRoom and release the players, and every coroutine steps its inner enumerators by hand,
 * yielding one frame per step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Logic;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Network.DanceGroupCeremony;

/// <summary>
/// Every member is static, so one ceremony room's state exists per client, shared by whoever reads
/// it, until DestroyRoom resets it.
/// </summary>
public class DanceGroupCeremonyData
{
    /// <summary>
    /// The group's ceremony status, line ID and line name as last sent by the server through
    /// SyncGroupCeremonyState; room teardown leaves them unchanged.
    /// </summary>
    public static byte m_nMyGroupCeremonyState = (byte)EGroupCeremonyState.State_Null;
    public static int m_nMyGroupCeremonyLineID = 0;
    public static string m_strMyGroupCeremonyLineName = string.Empty;

    /// <summary>
    /// Free uses left and the currency type and amount for starting a ceremony; the type starts as
    /// coin, the counts at zero until set elsewhere.
    /// </summary>
    public static byte m_nFreeCeremonyCount = (byte)0;
    public static byte m_nCeremonyMoneyType = (byte)EItemExchangeType.ItemExchangeType_Coin;
    public static uint m_nCeremonyMoneyCount = 0u;

    /// <summary>
    /// The same free-count, currency and amount triple for praising, plus a cooldown held as
    /// seconds in a float.
    /// </summary>
    public static byte m_nFreePraiseCount = (byte)0;
    public static byte m_nPraiseMoneyType = (byte)EItemExchangeType.ItemExchangeType_Coin;
    public static uint m_nPraiseMoneyCount = 0u;
    public static float m_nPraiseCDTime = 0.0f;

    public static string m_strMyIntruduction = string.Empty;
    /// <summary>
    /// Praise entries keyed by rookie index and searched by GetRookieInfoByIndex; DestroyRoom
    /// empties this list.
    /// </summary>
    public static List<CeremonyRookieInfo> m_ListRookiePraiseInfos = new List<CeremonyRookieInfo>();

    /// <summary>
    /// Last full room snapshot; null means no room, and CurCeremonyState then reports the
    /// waiting-for-rookies state.
    /// </summary>
    public static CeremonyRoomInfo m_CeremonyRoomInfo = null;

    /// <summary>
    /// The local player's and the applicant's entries from the snapshot or from later entry
    /// messages; both become null when the room is destroyed.
    /// </summary>
    public static CeremonyPlayerShowInfo m_MeInfo = null;
    public static CeremonyPlayerShowInfo m_ApplicantInfo = null;
    /// <summary>
    /// Occupied rookie seats: rookie index to player ID. Dictionary.Add throws when a seat is
    /// already present, so every path that adds must be given a seat not yet recorded.
    /// </summary>
    public static Dictionary<int, uint> m_DicRookieRecord = new Dictionary<int, uint>();
    public static List<CeremonyPlayerShowInfo> m_ListRookieInfos = new List<CeremonyPlayerShowInfo>();

    /// <summary>
    /// Every guest split by dance group property: rookies in the first list, kept sorted by
    /// RookieSort, and all others in the second.
    /// </summary>
    public static List<CeremonyPlayerShowInfo> m_ListNewMember = new List<CeremonyPlayerShowInfo>();
    public static List<CeremonyPlayerShowInfo> m_ListOldMember = new List<CeremonyPlayerShowInfo>();

    /// <summary>
    /// The first list holds the PlayerBase objects shown outside the ceremony and can include the
    /// shared main player, which teardown keeps; the second holds copies made by ReplacePlayer for
    /// the ceremony itself.
    /// </summary>
    public static List<PlayerBase> m_ListShowPlayers = new List<PlayerBase>();
    public static List<PlayerBase> m_ListCeremonyInPlayers = new List<PlayerBase>();

    private static bool m_bIsFakeRoom = false;
    /// <summary>
    /// Setting true appends the main player to the show list on each set, without a room snapshot;
    /// setting false removes nothing, so SerializeCeremonyRoom sets it false and then clears the
    /// list.
    /// </summary>
    public static bool IsFakeRoom
    {
        set
        {
            m_bIsFakeRoom = value;
            if (m_bIsFakeRoom)
            {
                PlayerBase localPlayer = CommonLogicData.MainPlayer;
                m_ListShowPlayers.Add(localPlayer);
            }
        }
        get { return m_bIsFakeRoom; }
    }

    public static byte CurCeremonyState
    {
        get
        {
            byte ret = (byte)ECeremonyState.State_WaitRookie;
            if (m_CeremonyRoomInfo != null)
            {
                ret = m_CeremonyRoomInfo.m_nCeremonyState;
            }
            return ret;
        }
    }

    /// <summary>
    /// Counts the rookie entries, which may differ from the number of seats in the dictionary once
    /// QuitCeremonyPlayer has run.
    /// </summary>
    public static int RookieCount
    {
        get
        {
            int count = 0;
            if (m_ListRookieInfos != null)
            {
                count = m_ListRookieInfos.Count;
            }
            return count;
        }
    }

    /// <summary>
    /// Flags read by other code: whether a room exists, whether one is being created
    /// (QuitCeremonyRoom waits while it is set), and whether the ceremony has started.
    /// </summary>
    public static bool m_bHasRoom = false;
    public static bool m_bIsCreatingRoom = false;
    public static bool m_bIsStartCeremony = false;


    /// <summary>
    /// True when the given rookie seat is already taken.
    /// </summary>
    public static bool CheckRookieIndex(int index)
    {
        bool ret = false;
        if (m_DicRookieRecord.ContainsKey(index))
        {
            ret = true;
        }
        return ret;
    }

    /// <summary>
    /// Returns the lowest free seat from 1 to 8, or 0 when all eight are taken; with seats 1, 2 and
    /// 4 taken the loop stops at i = 3 and returns 3.
    /// </summary>
    public static int GetDefaultRookieIndex()
    {
        int ret = 0;
        for (int i = 1; i < 9; i++)
        {
            if (!m_DicRookieRecord.ContainsKey(i))
            {
                ret = i;
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// Copies the three status fields from the server message and touches no room data.
    /// </summary>
    public static void SyncGroupCeremonyState(GameMsg_S2C_SyncCeremonyState msg)
    {
        m_nMyGroupCeremonyState = msg.m_nCeremonyState;
        m_nMyGroupCeremonyLineID = msg.m_nLineID;
        m_strMyGroupCeremonyLineName = msg.m_strLineName;
    }

    /// <summary>
    /// 序列化荣耀大厅中的所有玩家
    /// </summary>
    /// <param name="roomInfo">荣耀大厅信息</param>
    public static void SerializeCeremonyRoom(CeremonyRoomInfo roomInfo)
    {
        // Resets everything derived from the old snapshot before reading the new one; the rookie
        // praise infos and the ceremony-in list are left as they were.
        IsFakeRoom = false;
        m_CeremonyRoomInfo = roomInfo;
        m_ListRookieInfos.Clear();
        m_DicRookieRecord.Clear();
        m_ListShowPlayers.Clear();
        m_ListNewMember.Clear();
        m_ListOldMember.Clear();

        for (int i = 0; i < roomInfo.m_ListCeremonyPlayers.Count; i++)
        {
            var playerInfo = roomInfo.m_ListCeremonyPlayers[i];
            if (playerInfo != null)
            {
                // Every entry is filed as new or old member by its dance group property, whatever
                // its ceremony role.
                if (playerInfo.m_nDanceGroupProperty == (byte)EDBProperty.Rookie)
                {
                    m_ListNewMember.Add(playerInfo);
                }
                else
                {
                    m_ListOldMember.Add(playerInfo);
                }

                // Only the local player, the applicant and the rookies get a PlayerBase; plain
                // guests stay data-only entries.
                bool needCreate = false;
                if (CommonLogicData.IsMainPlayer(playerInfo.m_nPlayerID))
                {
                    needCreate = true;
                    m_MeInfo = playerInfo;
                }

                if (playerInfo.m_nPlayerType == (byte)ECeremonyPlayerType.Applicant)
                {
                    needCreate = true;
                    m_ApplicantInfo = playerInfo;
                }
                else if (playerInfo.m_nPlayerType == (byte)ECeremonyPlayerType.Rookie)
                {
                    needCreate = true;
                    m_ListRookieInfos.Add(playerInfo);
                    // Throws if two snapshot entries share a rookie seat.
                    m_DicRookieRecord.Add(playerInfo.m_nRookieIndex, playerInfo.m_nPlayerID);
                }

                if (needCreate)
                {
                    PlayerBase newPlayer = null;
                    // The local player reuses the existing MainPlayer, and only its equipped pet's
                    // layer is refreshed; everyone else gets a new logic player and pet logic,
                    // with physics created later by CreateAllCeremonyPlayer.
                    if (playerInfo == m_MeInfo)
                    {
                        newPlayer = CommonLogicData.MainPlayer;
                        Pet varPet = PetData.GetPlayerEquipedPet(playerInfo.m_nPlayerID);
                        if (varPet != null)
                        {
                            varPet.RefreshPetLayer(GameLayer.Player);
                        }
                    }
                    else 
                    {
                        newPlayer = PlayerManager.CreateLogic(playerInfo.GetBriefAttr(), true, playerInfo.m_ItemPacket, playerInfo.m_GenePacket);
                        PetData.CreatePlayerPetLogic(playerInfo.m_PlayerPet, playerInfo.m_nPlayerID, playerInfo.m_strPlayerName);
                    }

                    if (newPlayer != null)
                    {
                        newPlayer.RoleAttr.RolePosition = new Vector3(playerInfo.m_fPosX, playerInfo.m_fPosY, playerInfo.m_fPosZ);
                        newPlayer.RoleAttr.RoleOrient = playerInfo.m_fOrient;
                        newPlayer.PlayerMoveType = (PlayerMoveType)playerInfo.m_nMoveType;
                    }
                    // The PlayerBase is added and linked back to its entry even when CreateLogic
                    // returned null, so the show list can hold null items.
                    m_ListShowPlayers.Add(newPlayer);
                    playerInfo.m_Player = newPlayer;
                }
            }
        }
        // Rookies with seats come first in seat order, and members without a seat follow.
        m_ListNewMember.Sort(RookieSort);
    }

    /// <summary>
    /// 创建荣耀馆中所有玩家的物理表现
    /// </summary>
    public static IEnumerator CreateAllCeremonyPlayer()
    {
        // Builds one physics enumerator and one pet enumerator for each shown player other than
        // the main player, whose physics already exist.
        List<IEnumerator> createlist = new List<IEnumerator>();

        for (int i = 0; i < m_ListShowPlayers.Count; i++)
        {
            PlayerBase tempPlayer = m_ListShowPlayers[i];
            if (tempPlayer != null)
            {
                if (!CommonLogicData.IsMainPlayer(tempPlayer.RoleAttr.RoleID))
                {
                    IEnumerator itor = tempPlayer.CreatePhysics(true, PhysicsType.Player);
                    createlist.Add(itor);

                    // 创建宠物物理表现
                    itor = PetData.CreatePlayerPetPhysics(tempPlayer.RoleAttr.RoleID, GameLayer.Player);
                    createlist.Add(itor);
                }
            }
            else
            {
                Debug.LogError(@"Create Ceremony Player failed. NewPlayer can not be null.");
            }
        }

        // Waits a frame and then advances every pending enumerator once, so all players load side
        // by side; an enumerator is removed when MoveNext returns false.
        while (createlist.Count > 0)
        {
            yield return null;
            for (int i = 0; i < createlist.Count; i++)
            {
                if (!createlist[i].MoveNext())
                {
                    createlist.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Applies a rookie change for one role: with isRookie it seats and shows the player described
    /// by playerInfo, otherwise it frees the seat and destroys the shown player. A null playerInfo
    /// makes the seating path a no-op.
    /// </summary>
    public static IEnumerator SyncRookie(uint roleId, bool isRookie, CeremonyPlayerShowInfo playerInfo)
    {
        IEnumerator itor = null;
        // 设置为新玩
        if (isRookie)
        {
            if (playerInfo != null)
            {
                // The seat in playerInfo must be free, or Dictionary.Add throws before any other
                // state changes.
                m_DicRookieRecord.Add(playerInfo.m_nRookieIndex, playerInfo.m_nPlayerID);
                m_ListRookieInfos.Add(playerInfo);

                // The member-list entry found by ID can be a different object from playerInfo, so
                // its type and seat are copied over to keep the two views in step.
                CeremonyPlayerShowInfo playerGuestInfo = GetCeremonyGuestById(roleId);
                if (playerGuestInfo != null)
                {
                    playerGuestInfo.m_nPlayerType = playerInfo.m_nPlayerType;
                    playerGuestInfo.m_nRookieIndex = playerInfo.m_nRookieIndex;
                }

                PlayerBase newPlayer = null;
                if (!CommonLogicData.IsMainPlayer(roleId))
                {
                    newPlayer = PlayerManager.CreateLogic(playerInfo.GetBriefAttr(), true, playerInfo.m_ItemPacket, playerInfo.m_GenePacket);
                    if (newPlayer != null)
                    {
                        newPlayer.RoleAttr.RolePosition = new Vector3(playerInfo.m_fPosX, playerInfo.m_fPosY, playerInfo.m_fPosZ);
                        newPlayer.RoleAttr.RoleOrient = playerInfo.m_fOrient;
                        newPlayer.PlayerMoveType = (PlayerMoveType)playerInfo.m_nMoveType;

                        PetData.CreatePlayerPetLogic(playerInfo.m_PlayerPet, playerInfo.m_nPlayerID, playerInfo.m_strPlayerName);
                        m_ListShowPlayers.Add(newPlayer);
                        playerInfo.m_Player = newPlayer;

                        // Physics are built only when the current scene has a CeremonyOutScene;
                        // without it the logic player is created and listed but has no physics,
                        // while the pet physics still load when the scene exists.
                        if (CSceneBehaviour.Current != null)
                        {
                            CeremonyOutScene outScene = CSceneBehaviour.Current.gameObject.GetComponent<CeremonyOutScene>();
                            if (outScene != null)
                            {
                                outScene.OldPlayerEnter(newPlayer, playerInfo);
                                itor = newPlayer.CreatePhysics(true, PhysicsType.Player);
                                while (itor.MoveNext())
                                {
                                    yield return null;
                                }
                            }

                            Pet playerPet = PetData.GetPlayerEquipedPet(playerInfo.m_nPlayerID);
                            if(playerPet != null)
                            {
                                itor = PetData.CreatePlayerPetPhysics(playerInfo.m_nPlayerID, GameLayer.Player);
                                while (itor.MoveNext())
                                {
                                    yield return null;
                                }
                            }
                        }
                    }
                }
                else
                {
                    newPlayer = CommonLogicData.MainPlayer;
                }
                

                // Sets the back-link again, so the local player's entry also points at MainPlayer.
                playerInfo.m_Player = newPlayer;
            }
        }
        // 取消新玩
        else
        {            
            // Freeing a seat removes the record and the rookie entry separately because either may
            // already be gone.
            CeremonyPlayerShowInfo tempRookieInfo = GetCeremonyRookieById(roleId);
            if (tempRookieInfo != null)
            {
                if (m_DicRookieRecord.ContainsKey(tempRookieInfo.m_nRookieIndex))
                {
                    m_DicRookieRecord.Remove(tempRookieInfo.m_nRookieIndex);
                }
                if (m_ListRookieInfos.Contains(tempRookieInfo))
                {
                    m_ListRookieInfos.Remove(tempRookieInfo);
                }
            }

            CeremonyPlayerShowInfo tempGuestInfo = GetCeremonyGuestById(roleId);
            if (tempGuestInfo != null)
            {
                // The member entry stays listed, but with no role and seat 0, so RookieSort moves
                // it behind the seated rookies.
                tempGuestInfo.m_nPlayerType = (int)ECeremonyPlayerType.Null;
                tempGuestInfo.m_nRookieIndex = 0;
            }

            // The main player is never destroyed here; it is only found and left in place.
            PlayerBase tempPlayer = GetCeremonyPlayerById(roleId);
            if (tempPlayer != null)
            {
                if (!CommonLogicData.IsMainPlayer(tempPlayer.RoleAttr.RoleID))
                {
                    m_ListShowPlayers.Remove(tempPlayer);
                    itor = DanceGroupCeremonyData.DestroyPlayer(tempPlayer);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }
        // Re-sorts new members for both paths, since seat numbers changed.
        m_ListNewMember.Sort(RookieSort);
    }

    /// <summary>
    /// Handles a guest joining: the entry is always listed as a member, but a PlayerBase, physics
    /// and pet are created only for an applicant or a rookie.
    /// </summary>
    public static IEnumerator EnterCeremonyPlayer(CeremonyPlayerShowInfo guestInfo)
    {
        if (guestInfo.m_nDanceGroupProperty == (byte)EDBProperty.Rookie)
        {
            m_ListNewMember.Add(guestInfo);
            m_ListNewMember.Sort(RookieSort);
        }
        else 
        {
            m_ListOldMember.Add(guestInfo);
        }
        
        if (guestInfo.m_nPlayerType == (byte)ECeremonyPlayerType.Applicant || guestInfo.m_nPlayerType == (byte)ECeremonyPlayerType.Rookie)
        {
            if (guestInfo.m_nPlayerType == (byte)ECeremonyPlayerType.Applicant)
            {
                m_ApplicantInfo = guestInfo;
            }
            else if (guestInfo.m_nPlayerType == (byte)ECeremonyPlayerType.Rookie)
            {
                m_ListRookieInfos.Add(guestInfo);
                // A rookie entering on a seat already recorded makes Dictionary.Add throw.
                m_DicRookieRecord.Add(guestInfo.m_nRookieIndex, guestInfo.m_nPlayerID);
            }

            PlayerBase newPlayer = PlayerManager.CreateLogic(guestInfo.GetBriefAttr(), true, guestInfo.m_ItemPacket, guestInfo.m_GenePacket);
            if (newPlayer != null)
            {
                newPlayer.RoleAttr.RolePosition = new Vector3(guestInfo.m_fPosX, guestInfo.m_fPosY, guestInfo.m_fPosZ);
                newPlayer.RoleAttr.RoleOrient = guestInfo.m_fOrient;
                newPlayer.PlayerMoveType = (PlayerMoveType)guestInfo.m_nMoveType;

                PetData.CreatePlayerPetLogic(guestInfo.m_PlayerPet, guestInfo.m_nPlayerID, guestInfo.m_strPlayerName);

                m_ListShowPlayers.Add(newPlayer);
                guestInfo.m_Player = newPlayer;


                if (CSceneBehaviour.Current != null)
                {
                    CeremonyOutScene outScene = CSceneBehaviour.Current.gameObject.GetComponent<CeremonyOutScene>();
                    if (outScene != null)
                    {
                        // Unlike SyncRookie, which calls OldPlayerEnter, this path tells the scene
                        // a new player entered before its physics load.
                        outScene.NewPlayerEnter(newPlayer);
                        IEnumerator itor = newPlayer.CreatePhysics(true, PhysicsType.Player);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }

                    Pet playerPet = PetData.GetPlayerEquipedPet(guestInfo.m_nPlayerID);
                    if (playerPet != null)
                    {
                        IEnumerator itor = PetData.CreatePlayerPetPhysics(guestInfo.m_nPlayerID, GameLayer.Player);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes a departing player's data and destroys their shown PlayerBase; destruction is
    /// started on the shared MainCoroutine, so this returns before it finishes.
    /// </summary>
    public static void QuitCeremonyPlayer(uint roleId)
    {
        CeremonyPlayerShowInfo tempGuestInfo = GetCeremonyGuestById(roleId);
        if (tempGuestInfo != null)
        {
            // The guest's seat is freed from the dictionary even when the rookie entry below is
            // kept.
            if (m_DicRookieRecord.ContainsKey(tempGuestInfo.m_nRookieIndex))
            {
                m_DicRookieRecord.Remove(tempGuestInfo.m_nRookieIndex);
            }
            if (m_ListNewMember.Contains(tempGuestInfo))
            {
                m_ListNewMember.Remove(tempGuestInfo);
                m_ListNewMember.Sort(RookieSort); 
            }
            if (m_ListOldMember.Contains(tempGuestInfo))
            {
                m_ListOldMember.Remove(tempGuestInfo);
            }

            if (m_ApplicantInfo != null && tempGuestInfo.m_nPlayerID == m_ApplicantInfo.m_nPlayerID)
            {
                m_ApplicantInfo = null;
            }
        }

        // The rookie entry is removed only when this client's group status is not the rookie
        // state; otherwise it stays in m_ListRookieInfos.
        if (m_nMyGroupCeremonyState != (byte)EGroupCeremonyState.State_Rookie)
        {
            CeremonyPlayerShowInfo tempRookieInfo = GetCeremonyRookieById(roleId);
            if (tempRookieInfo != null)
            {
                if (m_ListRookieInfos.Contains(tempRookieInfo))
                {
                    m_ListRookieInfos.Remove(tempRookieInfo);
                }
            }
        }

        PlayerBase player = GetCeremonyPlayerById(roleId);
        if (player != null)
        {
            if (!CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
            {
                // The player is taken out of the list at once, so lookups by ID stop finding it
                // while destruction runs.
                m_ListShowPlayers.Remove(player);
                MainCoroutine.mainCoroutine.StartCoroutine(DestroyPlayer(player));
            }
        }
    }

    /// <summary>
    /// Searches new members first, then old members, and returns the first entry with that ID or
    /// null.
    /// </summary>
    public static CeremonyPlayerShowInfo GetCeremonyGuestById(uint roleId)
    {
        CeremonyPlayerShowInfo ret = null;
        if (ret == null)
        {
            for (int i = 0; i < m_ListNewMember.Count; i++)
            {
                CeremonyPlayerShowInfo guestInfo = m_ListNewMember[i];
                if (guestInfo != null && guestInfo.m_nPlayerID == roleId)
                {
                    ret = guestInfo;
                    break;
                }
            }
        }
        if (ret == null)
        {
            for (int i = 0; i < m_ListOldMember.Count; i++)
            {
                CeremonyPlayerShowInfo guestInfo = m_ListOldMember[i];
                if (guestInfo != null && guestInfo.m_nPlayerID == roleId)
                {
                    ret = guestInfo;
                    break;
                }
            }
        }
        return ret;
    }

    public static CeremonyPlayerShowInfo GetCeremonyRookieById(uint roleId)
    {
        CeremonyPlayerShowInfo ret = null;
        for (int i = 0; i < m_ListRookieInfos.Count; i++)
        {
            CeremonyPlayerShowInfo tempInfo = m_ListRookieInfos[i];
            if (tempInfo != null && tempInfo.m_nPlayerID == roleId)
            {
                ret = tempInfo;
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// Looks up a rookie by seat number among rookie entries, not among all guests; returns null
    /// when no rookie holds the seat.
    /// </summary>
    public static CeremonyPlayerShowInfo GetCeremonyGuestByIndex(int index)
    {
        CeremonyPlayerShowInfo ret = null;
        for (int i = 0; i < m_ListRookieInfos.Count; i++)
        {
            CeremonyPlayerShowInfo tempInfo = m_ListRookieInfos[i];
            if (tempInfo != null && tempInfo.m_nRookieIndex == index)
            {
                ret = tempInfo;
                break;
            }
        }
        return ret;
    }

    public static PlayerBase GetCeremonyPlayerById(uint roleId)
    {
        PlayerBase ret = null;
        for (int i = 0; i < m_ListShowPlayers.Count; i++)
        {
            PlayerBase tempPlayer = m_ListShowPlayers[i];
            if (tempPlayer != null && tempPlayer.RoleAttr.RoleID == roleId)
            {
                ret = tempPlayer;
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// Searches only the ceremony-in copies made by ReplacePlayer, not the show list.
    /// </summary>
    public static PlayerBase GetRookiePlayerById(uint roleId)
    {
        PlayerBase ret = null;
        for (int i = 0; i < m_ListCeremonyInPlayers.Count; i++)
        {
            PlayerBase tempPlayer = m_ListCeremonyInPlayers[i];
            if (tempPlayer != null && tempPlayer.RoleAttr.RoleID == roleId)
            {
                ret = tempPlayer;
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// An unrecorded seat leaves roleID at 0, which is then searched like any other ID.
    /// </summary>
    public static PlayerBase GetCeremonyPlayerByIndex(int index)
    {
        PlayerBase ret = null;
        uint roleID = 0u;
        if (m_DicRookieRecord.ContainsKey(index))
        {
            roleID = m_DicRookieRecord[index];
        }
        ret = GetRookiePlayerById(roleID);
        return ret;
    }

    /// <summary>
    /// Does not stop at the first hit, so when two entries share a seat the later one is returned.
    /// </summary>
    public static CeremonyRookieInfo GetRookieInfoByIndex(int index)
    {
        CeremonyRookieInfo ret = null;
        for (int i = 0; i < m_ListRookiePraiseInfos.Count; i++)
        {
            if (m_ListRookiePraiseInfos[i].m_nRookieIndex == index)
            {
                ret = m_ListRookiePraiseInfos[i];
            }
        }
        return ret;
    }

    /// <summary>
    /// Copies a guest's logic onto targetGO and gets the copy ready for the ceremony: physics of
    /// the given type, then hand, shoulder, wing and hip parts, every gene effect and the vehicle
    /// are unloaded, one step after another.
    /// </summary>
    public static IEnumerator ReplacePlayer(PlayerBase guest, GameObject targetGO, PhysicsType pType)
    {
        PlayerBase tempPlayer = PlayerManager.CopyLogic(guest, targetGO);
        if (tempPlayer != null)
        {
            IEnumerator itor = tempPlayer.CreatePhysics(true, pType);
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = tempPlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_LeftHand, true, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = tempPlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_RightHand, true, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = tempPlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Shoulders, true, false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            itor = tempPlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Wing, true, false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            itor = tempPlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Hip, true, false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            // Each gene key in AllGene names an effect part to unload; with no gene data this step
            // is skipped.
            if (tempPlayer.RoleGene != null)
            {
                var itor3 = tempPlayer.RoleGene.AllGene.GetEnumerator();
                while (itor3.MoveNext())
                {
                    itor = tempPlayer.UnloadEffectPartAsync(itor3.Current.Key, false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }

            itor = tempPlayer.UnloadVehicleAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            // The scale goes back to one, and the CeremonyIn style is set only after all unloading
            // has finished; the copy then joins the list that GetRookiePlayerById, ShowPlayerTitle
            // and teardown read.
            tempPlayer.transform.localScale = Vector3.one;

            tempPlayer.CurrentStyle = PlayerStyleType.CeremonyIn;
            m_ListCeremonyInPlayers.Add(tempPlayer);
        }
    }

    /// <summary>
    /// Destroys the PlayerBase linked to one guest entry unless it is the main player; the list
    /// entry and back-link are cleared before destruction starts, so no lookup returns a
    /// half-destroyed player.
    /// </summary>
    public static IEnumerator DestroyGuest(CeremonyPlayerShowInfo guest)
    {
        if (guest != null)
        {
            PlayerBase tempPlayer = (PlayerBase)guest.m_Player;
            if (tempPlayer != null && !CommonLogicData.IsMainPlayer(tempPlayer.RoleAttr.RoleID))
            {
                m_ListShowPlayers.Remove(tempPlayer);
                guest.m_Player = null;
                IEnumerator itor = DestroyPlayer(tempPlayer);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// Runs the player's own destroy step to the end and then destroys the pets kept under that
    /// role ID.
    /// </summary>
    public static IEnumerator DestroyPlayer(PlayerBase player)
    {        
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

    /// <summary>
    /// Leaves the outside view: clears both member lists and the local entry, destroys every shown
    /// player except the main player, then empties the show list; seats, rookies and the room
    /// snapshot are kept.
    /// </summary>
    public static IEnumerator DestroyCeremonyOutPlayer()
    {
        m_MeInfo = null;
        m_ListNewMember.Clear();
        m_ListOldMember.Clear();
        IEnumerator itor = null;
        for (int i = 0; i < m_ListShowPlayers.Count; i++)
        {
            if (m_ListShowPlayers[i] != null)
            {
                if (!CommonLogicData.IsMainPlayer(m_ListShowPlayers[i].RoleAttr.RoleID))
                {
                    PlayerBase tempPlayer = m_ListShowPlayers[i];
                    // The slot is set to null rather than removed so the loop index stays valid
                    // across the yields below.
                    m_ListShowPlayers[i] = null;
                    itor = DanceGroupCeremonyData.DestroyPlayer(tempPlayer);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                else
                {
                    // The main player is kept but reset to the origin with no rotation and the
                    // default move type, leaves the ceremony vehicle room and drops its vehicle.
                    m_ListShowPlayers[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    m_ListShowPlayers[i].transform.position = Vector3.zero;
                    m_ListShowPlayers[i].PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;

                    VehicleData.QuitRoom((int)EVehicleRoomType.eVehicleRoomType_Ceremony);
                    itor = m_ListShowPlayers[i].UnloadVehicleAsync(false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    //移动玩家的宠物
                    Pet tempPet = PetData.GetPlayerEquipedPet(m_ListShowPlayers[i].RoleAttr.RoleID);
                    if (tempPet != null)
                    {
                        // The equipped pet is moved next to the reset player, using the standard
                        // pet offset and the same rotation.
                        tempPet.transform.position = m_ListShowPlayers[i].transform.position + CommonDef.PET_POSITION_OFFSET;
                        tempPet.transform.rotation = m_ListShowPlayers[i].transform.rotation;
                    }
                }
            }
        }
        m_ListShowPlayers.Clear();
    }

    /// <summary>
    /// Leaves the room and returns to a world UI; it waits first until room creation has finished.
    /// </summary>
    public static IEnumerator QuitCeremonyRoom(byte quitType, uint kickerId, ECeremonyRoomQuitTo quitTo)
    {
        while (m_bIsCreatingRoom)
        {
            yield return null;
        }

        BackToWorldData backData = new BackToWorldData();
        // The tip is a text key from GetQuitTips; for reasons it does not list, the key is empty.
        backData.m_strTips = GetQuitTips(quitType);
        if (quitType == (byte)EQuitCeremonyReason.QuitCR_KickOut)
        {
            // The kicker's details are read before DestroyRoom, which empties the member lists
            // this lookup depends on; in the reverse order the kicker would not be found.
            CeremonyPlayerShowInfo guest = GetCeremonyGuestById(kickerId);
            if (guest != null)
            {
                backData.m_nRoleID = guest.m_nPlayerID;
                backData.m_strRoleName = guest.m_strPlayerName;
                backData.m_bIsVIP = guest.m_bIsVIP;
                backData.m_nVIPLevel = guest.m_nVIPLevel;
            }
        }

        DestroyRoom();
        IEnumerator itor = DestroyCeremonyAllPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }

        UIFlag backToFlag = UIFlag.None;
        // Only the lantern world target is checked for; every other target goes back to the normal
        // world.
        if (quitTo == ECeremonyRoomQuitTo.QuitTo_LanternWorld)
        {
            backToFlag = UIFlag.UI_LanternWorld;
        }
        else 
        {
            backToFlag = UIFlag.UI_World;
        }

        itor = MainLogic.BackToWorld(backToFlag, backData);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Resets the room data and flags at once; the backing field is written directly so the
    /// IsFakeRoom setter does not add the main player. The two PlayerBase lists are not touched and
    /// must be released by DestroyCeremonyAllPlayer.
    /// </summary>
    public static void DestroyRoom()
    {
        m_bHasRoom = false;
        m_bIsFakeRoom = false;
        m_CeremonyRoomInfo = null;
        m_MeInfo = null;
        m_ApplicantInfo = null;
        m_DicRookieRecord.Clear();
        m_ListRookieInfos.Clear();
        m_ListNewMember.Clear();
        m_ListOldMember.Clear();
        m_strMyIntruduction = string.Empty;
        m_ListRookiePraiseInfos.Clear();
        m_bIsCreatingRoom = false;
    }

    /// <summary>
    /// Hides the in-ceremony UI when that scene component exists, resets the data, then starts
    /// player teardown on MainCoroutine without waiting for it.
    /// </summary>
    public static void DestroyWholeRoom()
    {
        if (CSceneBehaviour.Current != null)
        {
            CeremonyInScene inScene = CSceneBehaviour.Current.GetComponent<CeremonyInScene>();
            if (inScene != null)
            {
                inScene.HideCeremonyUI();
            }
        }
        DestroyRoom();
        MainCoroutine.mainCoroutine.StartCoroutine(DestroyCeremonyAllPlayer());
    }

    /// <summary>
    /// 销毁荣耀馆所有的玩家
    /// </summary>
    private static IEnumerator DestroyCeremonyAllPlayer()
    {
        IEnumerator itor = null;
        
        for (int i = 0; i < m_ListShowPlayers.Count; i++)
        {
            if (m_ListShowPlayers[i] != null)
            {
                if (!CommonLogicData.IsMainPlayer(m_ListShowPlayers[i].RoleAttr.RoleID))
                {
                    PlayerBase tempPlayer = m_ListShowPlayers[i];
                    m_ListShowPlayers[i] = null;
                    itor = DanceGroupCeremonyData.DestroyPlayer(tempPlayer);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                else
                {
                    // The main player is unparented, put back at the origin, set to the player
                    // layer with its renderers moved to the UI layer, and its chat bubble is
                    // hidden before the vehicle is unloaded.
                    m_ListShowPlayers[i].transform.parent = null;
                    m_ListShowPlayers[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    m_ListShowPlayers[i].transform.position = Vector3.zero;
                    m_ListShowPlayers[i].PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;
                    m_ListShowPlayers[i].SetCurrentLayer(GameLayer.Player);
                    m_ListShowPlayers[i].RefashPlayerLayerTo(GameLayer.Player_UI);
                    m_ListShowPlayers[i].HideChatBubble();
                    
                    VehicleData.QuitRoom((int)EVehicleRoomType.eVehicleRoomType_Ceremony);
                    itor = m_ListShowPlayers[i].UnloadVehicleAsync(false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    //移动玩家的宠物
                    Pet tempPet = PetData.GetPlayerEquipedPet(m_ListShowPlayers[i].RoleAttr.RoleID);
                    if (tempPet != null)
                    {
                        //移至宠物层
                        tempPet.RefreshPetLayer(GameLayer.Pet);
                    }
                }

            }
        }
        m_ListShowPlayers.Clear();

        // The ceremony-in copies go through the same two cases; a copy that has the main player's
        // ID gets the main player's reset instead of being destroyed.
        for (int i = 0; i < m_ListCeremonyInPlayers.Count; i++)
        {
            if (m_ListCeremonyInPlayers[i] != null)
            {
                if (!CommonLogicData.IsMainPlayer(m_ListCeremonyInPlayers[i].RoleAttr.RoleID))
                {
                    PlayerBase tempPlayer = m_ListCeremonyInPlayers[i];
                    m_ListCeremonyInPlayers[i] = null;
                    itor = DanceGroupCeremonyData.DestroyPlayer(tempPlayer);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                else
                {
                    m_ListCeremonyInPlayers[i].transform.parent = null;
                    m_ListCeremonyInPlayers[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    m_ListCeremonyInPlayers[i].transform.position = Vector3.zero;
                    m_ListCeremonyInPlayers[i].PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;
                    m_ListCeremonyInPlayers[i].SetCurrentLayer(GameLayer.Player);
                    m_ListCeremonyInPlayers[i].RefashPlayerLayerTo(GameLayer.Player_UI);
                    m_ListCeremonyInPlayers[i].HideChatBubble();

                    VehicleData.QuitRoom((int)EVehicleRoomType.eVehicleRoomType_Ceremony);
                    itor = m_ListCeremonyInPlayers[i].UnloadVehicleAsync(false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    //移动玩家的宠物
                    Pet tempPet = PetData.GetPlayerEquipedPet(m_ListCeremonyInPlayers[i].RoleAttr.RoleID);
                    if (tempPet != null)
                    {
                        //移至宠物层
                        tempPet.RefreshPetLayer(GameLayer.Pet);
                    }
                }
            }
        }
        m_ListCeremonyInPlayers.Clear();
    }

    /// <summary>
    /// Maps a quit reason to a text key; the four listed reasons each have a key, and any other
    /// reason gives an empty string.
    /// </summary>
    private static string GetQuitTips(byte quitType)
    {
        string tips = string.Empty;
        if (quitType == (byte)EQuitCeremonyReason.QuitCR_DestroyRoom)
        {
            tips = @"Ceremony_QuitType_DestroyRoom";
        }
        else if (quitType == (byte)EQuitCeremonyReason.QuitCR_KickOut)
        {
            tips = @"Ceremony_QuitType_KickOutRoom";
        }
        else if (quitType == (byte)EQuitCeremonyReason.QuitGroup_LeaveGroup)
        {
            tips = @"Ceremony_QuitType_QuitDanceGroup";
        }
        else if (quitType == (byte)EQuitCeremonyReason.QuitGroup_KickOut)
        {
            tips = @"Ceremony_QuitType_KickOutDanceGroup";
        }
        return tips;
    }

    /// <summary>
    /// Affects only the ceremony-in copies, skipping null players and players with no title.
    /// </summary>
    public static void ShowPlayerTitle(bool isShow)
    {
        for (int i = 0; i < m_ListCeremonyInPlayers.Count; i++)
        {
            PlayerBase player = m_ListCeremonyInPlayers[i];
            if (player != null)
            {
                if (player.RoleTitle != null)
                {
                    player.RoleTitle.EnableTitle(isShow);
                }
            }
        }
    }

    /// <summary>
    /// Renames the player in every list that holds their entry: the member search stops at the
    /// first match, while the applicant and rookie entries are checked on their own, since
    /// SyncRookie can store a rookie entry that is a different object from the member entry.
    /// </summary>
    public static void OnChangeName(GameMsg_S2C_ChangeRoleName msg)
    {
        bool isNext = false;
        if (!isNext)
        {
            for (int i = 0; i < m_ListNewMember.Count; i++)
            {
                if (m_ListNewMember[i] != null)
                {
                    if (m_ListNewMember[i].m_nPlayerID == msg.m_nRoleId)
                    {
                        m_ListNewMember[i].m_strPlayerName = msg.m_str;
                        isNext = true;
                        break;
                    }
                }
            }
        }

        if (!isNext)
        {
            for (int i = 0; i < m_ListOldMember.Count; i++)
            {
                if (m_ListOldMember[i] != null)
                {
                    if (m_ListOldMember[i].m_nPlayerID == msg.m_nRoleId)
                    {
                        m_ListOldMember[i].m_strPlayerName = msg.m_str;
                        isNext = true;
                        break;
                    }
                }
            }
        }

        if (m_ApplicantInfo != null)
        {
            if (m_ApplicantInfo.m_nPlayerID == msg.m_nRoleId)
            {
                m_ApplicantInfo.m_strPlayerName = msg.m_str;
            }
        }

        for (int i = 0; i < m_ListRookieInfos.Count; i++)
        {
            if (m_ListRookieInfos[i] != null)
            {
                if (m_ListRookieInfos[i].m_nPlayerID == msg.m_nRoleId)
                {
                    m_ListRookieInfos[i].m_strPlayerName = msg.m_str;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 更新荣耀馆倒计时
    /// </summary>
    /// <param name="elapsedTime">每次刷新相加的逻辑时间</param>
    public static void UpdateCDTime(float elapsedTime)
    {
        // The countdown runs only while the room is dancing and still has time left, and is
        // clamped at zero: 0.5 left minus 0.8 elapsed gives -0.3, stored as 0.
        if (CurCeremonyState == (byte)ECeremonyState.State_Dancing)
        {
            if (m_CeremonyRoomInfo != null)
            {
                if (m_CeremonyRoomInfo.m_nCeremontyCD > 0)
                {
                    m_CeremonyRoomInfo.m_nCeremontyCD -= elapsedTime;
                    if (m_CeremonyRoomInfo.m_nCeremontyCD < 0)
                    {
                        m_CeremonyRoomInfo.m_nCeremontyCD = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides the chat bubble of every shown player.
    /// </summary>
    public static void HidePlayerChatBubble()
    {
        for (int i = 0; i < m_ListShowPlayers.Count; i++)
        {
            m_ListShowPlayers[i].HideChatBubble();
        }
    }

    /// <summary>
    /// These two only set the started flag read elsewhere.
    /// </summary>
    public static void StartCeremony()
    {
        m_bIsStartCeremony = true;
    }

    public static void FinishCeremony()
    {
        m_bIsStartCeremony = false;
    }

    /// <summary>
    /// Sorts the rookie entries in place by seat, using the same order as the member list.
    /// </summary>
    public static void SortRookieList()
    {
        if (m_ListRookieInfos.Count > 0)
        {
            m_ListRookieInfos.Sort(RookieSort);
        }
    }

    /// <summary>
    /// Orders by seat, with seat 0 meaning none: two nonzero seats go in ascending order, any
    /// nonzero seat goes before 0, and two equal seats or two zeros compare equal. Seats 3, 0, 1
    /// sort to 1, 3, 0.
    /// </summary>
    private static int RookieSort(CeremonyPlayerShowInfo aInfo, CeremonyPlayerShowInfo bInfo)
    {
        if (aInfo.m_nRookieIndex != 0)
        {
            if (bInfo.m_nRookieIndex != 0)
            {
                if (aInfo.m_nRookieIndex < bInfo.m_nRookieIndex)
                {
                    return -1;
                }
                else if (aInfo.m_nRookieIndex > bInfo.m_nRookieIndex)
                {
                    return 1;
                }
            }
            else
            {
                return -1;
            }
        }
        else if (bInfo.m_nRookieIndex != 0)
        {
            return 1;
        }
        return 0;
    }
}
