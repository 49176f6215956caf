/*
 * Holds the client's divorce session in static fields and lists, which every caller shares.
 * SerializeDivorceData fills them from a server buffer, and AddDivorceActionInfo then updates them
 * one action at a time. Actions are split between a main list and a wish list that is capped at 20
 * entries. SerializeDivorceAnimationData builds logic players for the two parties and an optional
 * third, and ReplacePlayer places scene copies of them, recorded in m_PlayerList.
 * DestroyDivorceRoom, QuitDivorceRoom and ClearDivorceCache tear that down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Divorce;
using LoveDance.Client.Network.Gene;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Logic;
using LoveDance.Client.Data;

public class DivorceData
{
    /// <summary>
    /// Raw DivorceState value. AddDivorceActionInfo compares it with DS_Compalsory and DS_Normal to
    /// decide whether to drop both action lists.
    /// </summary>
    public static byte m_DivorceState = 0;
    public static string m_DivorceRule = string.Empty;
    public static uint m_DivorceItemID = 0;
    public static uint m_CompulsoryItemID = 0;
    public static int m_RemarryRate = 0;

    //离婚者ID
    public static uint m_DivorceeID = 0;
    public static uint m_SmallRoleId = 0;
    public static uint m_ExRoleId = 0;
    public static string m_ExName = string.Empty;  	   

    //男方签字
    public static bool m_MaleHasSign = false;
    //女方签字
    public static bool m_FemaleHasSign = false;

    /// <summary>
    /// Gift item IDs for each side. GetGiftList returns one of the two, based on the main player's
    /// sex and m_SmallRoleId.
    /// </summary>
    public static List<uint> m_DivorceMaleGiftList = new List<uint>();
    public static List<uint> m_DivorceFemaleGiftList = new List<uint>();
    public static List<string> m_DivorceMusic = new List<string>();

    /// <summary>
    /// Holds every kept action except the two wish types. m_SubDivorceActList holds the wishes,
    /// trimmed to the newest 20.
    /// </summary>
    public static List<DivorceActionInfo> m_MainDivorceActList = new List<DivorceActionInfo>();
    public static List<DivorceActionInfo> m_SubDivorceActList = new List<DivorceActionInfo>();
    /// <summary>
    /// Position of the track GetNextMusicName returns next. Reloading m_DivorceMusic does not reset
    /// it; it is wrapped back to 0 only when it is out of range.
    /// </summary>
    public static int m_DivorceMusicIndex = 0;

    /// <summary>
    /// Reads fields in a fixed order that must match the sender: state byte, rule string, two item
    /// IDs, rate, three role IDs, name, two sign flags, then four arrays. Each array is prefixed by
    /// a count, and a count of 0 leaves that list empty.
    /// </summary>
    public static void SerializeDivorceData(NetReadBuffer DataIn)
    {
        // Clears per-proceeding state first, along with the gift lists and music list.
        ClearDivorceData();
        m_DivorceMaleGiftList.Clear();
        m_DivorceFemaleGiftList.Clear();
        m_DivorceMusic.Clear();

        m_DivorceState = DataIn.GetByte();
        m_DivorceRule  = DataIn.GetPerfixString();
        m_DivorceItemID     = DataIn.GetUInt();
        m_CompulsoryItemID  = DataIn.GetUInt();
        m_RemarryRate       = DataIn.GetInt();
        m_DivorceeID        = DataIn.GetUInt();
        m_SmallRoleId       = DataIn.GetUInt();
        m_ExRoleId          = DataIn.GetUInt();
        m_ExName = DataIn.GetPerfixString();

        m_MaleHasSign = DataIn.GetBool();
        m_FemaleHasSign = DataIn.GetBool();

        // Each array carries a ushort count, so it holds at most 65535 entries.
        ushort nLength = DataIn.GetUShort();
        for (int i = 0; i < nLength; ++i)
        {
            uint nFlower = DataIn.GetUInt();
            m_DivorceMaleGiftList.Add(nFlower);
        }
       
	    nLength = DataIn.GetUShort();
        for (int i = 0; i < nLength; ++i)
        {
            uint nFlower = DataIn.GetUInt();
            m_DivorceFemaleGiftList.Add(nFlower);
        }
	    
        nLength = DataIn.GetUShort();
        for (int i = 0; i < nLength; ++i)
        {
            string music = DataIn.GetPerfixString();
            m_DivorceMusic.Add(music);
        }

        nLength = DataIn.GetUShort();
        for (int i = 0; i < nLength; ++i)
        {
            DivorceActionInfo actInfo = new DivorceActionInfo();
            actInfo.DoDecode(DataIn);
            // MIOT_None entries are still decoded, which keeps the buffer position correct for the
            // next entry, but they are not stored.
            if (actInfo.m_ActionType != (byte)MediaInvitationOpType.MIOT_None)
            {
                if (actInfo.m_ActionType == (byte)MediaInvitationOpType.MIOT_DivorceWish ||
                    actInfo.m_ActionType == (byte)MediaInvitationOpType.MIOT_CompulsoryDivorceWish)
                {
                    m_SubDivorceActList.Add(actInfo);
                    // Keeps only the newest 20 wishes: adding a 21st removes index 0, the oldest.
                    if (m_SubDivorceActList.Count > 20)
                        m_SubDivorceActList.RemoveAt(0);
                }
                else
                {
                    m_MainDivorceActList.Add(actInfo);
                }
            }
        }
    }

    /// <summary>
    /// Resets state, rule, item IDs, rate, role IDs, name and sign flags, and empties the gift,
    /// music and both action lists. It then tears down the room and its players through
    /// DestroyDivorceRoom.
    /// </summary>
    public static void ClearDivorceCache()
    {
        m_DivorceState = 0;
        m_DivorceRule = string.Empty;
        m_DivorceItemID = 0;
        m_CompulsoryItemID = 0;
        m_DivorceeID = 0;
        m_ExRoleId = 0;
        m_ExName = string.Empty;
        m_MaleHasSign = false;
        m_FemaleHasSign = false;
        m_RemarryRate = 0;
        m_DivorceMaleGiftList.Clear();
        m_DivorceFemaleGiftList.Clear();
        m_DivorceMusic.Clear();
        m_MainDivorceActList.Clear();
        m_SubDivorceActList.Clear();

        DestroyDivorceRoom();
    }

    /// <summary>
    /// Resets only the per-proceeding fields and the action lists. Rule, item IDs, rate, gift and
    /// music lists are left as they are, so SerializeDivorceData clears or overwrites them itself.
    /// </summary>
    public static void ClearDivorceData()
    {
        m_DivorceState = 0;
        m_DivorceeID = 0;
        m_SmallRoleId = 0;
        m_ExRoleId = 0;
        m_ExName = string.Empty;
        m_MaleHasSign = false;
        m_FemaleHasSign = false;
        m_MainDivorceActList.Clear();
        m_SubDivorceActList.Clear();
    }

    /// <summary>
    /// QuitDivorceRoom waits while this is true, and DestroyDivorceRoom sets it back to false.
    /// </summary>
    public static bool m_IsCreatingRoom = false;

    //离婚动画角色数据
    public static void SerializeDivorceAnimationData(DivorceRoomInfo roomInfo)
    {
        // Builds a logic player for each party. When a party is the main player, the existing
        // MainPlayer is reused and its pet moved to the Player layer. Otherwise a new logic player
        // is created from the brief attributes plus the item and gene packets, along with its pet
        // logic.
        PlayerBase logicMale = null;
        PlayerBase logicFemale = null;
        m_MalePlayer = roomInfo.m_MalePlayer;
        if (m_MalePlayer.m_RoleId > 0 && CommonLogicData.IsMainPlayer(m_MalePlayer.m_RoleId))
        {
            logicMale = CommonLogicData.MainPlayer;
            PetData.RefashPlayerEquipedPetLayer(logicMale.RoleAttr.RoleID, GameLayer.Player);
        }
        else
        {
            logicMale = PlayerManager.CreateLogic(m_MalePlayer.GetBriefAttr(), true, m_MalePlayer.m_ItemPacket, m_MalePlayer.m_GenePacket);
            PetData.CreatePlayerPetLogic(m_MalePlayer.m_PlayerPet, logicMale.RoleAttr.RoleID, logicMale.RoleAttr.RoleName);
        }
        if (logicMale != null)
            logicMale.PlayerMoveType = (PlayerMoveType)m_MalePlayer.m_nMoveType;
        m_MalePlayer.m_Player = logicMale;

        m_FemalePlayer = roomInfo.m_FemalePlayer;
        if (m_FemalePlayer.m_RoleId > 0 && CommonLogicData.IsMainPlayer(m_FemalePlayer.m_RoleId))
        {
            logicFemale = CommonLogicData.MainPlayer;
            PetData.RefashPlayerEquipedPetLayer(logicFemale.RoleAttr.RoleID, GameLayer.Player);
        }
        else
        {
            logicFemale = PlayerManager.CreateLogic(m_FemalePlayer.GetBriefAttr(), true, m_FemalePlayer.m_ItemPacket, m_FemalePlayer.m_GenePacket);
            PetData.CreatePlayerPetLogic(m_FemalePlayer.m_PlayerPet, logicFemale.RoleAttr.RoleID, logicFemale.RoleAttr.RoleName);
        }
        if (logicFemale != null)
            logicFemale.PlayerMoveType = (PlayerMoveType)m_FemalePlayer.m_nMoveType;
        m_FemalePlayer.m_Player = logicFemale;

        // An earlier third player is destroyed asynchronously before a new one may be made, so
        // repeated calls do not keep old placeholders. DestroyPlayer skips the main player.
        m_NeedThirdPlayer = false;
        if (m_ThirdPlayer != null)
        {
            MainCoroutine.mainCoroutine.StartCoroutine(DestroyPlayer(m_ThirdPlayer));
            m_ThirdPlayer = null;
        }
        if (roomInfo.m_NeedThirdPlayer)
        {
            m_NeedThirdPlayer = true;
            m_ThirdPlayer = new DivorcePlayer();

            PlayerBase playerBase = null;
            BriefAttr briefAttr = new BriefAttr();
            // The third party gets a placeholder name and no item or gene packets.
            // m_ThirdPlayerSex of 1 makes a boy, and any other value a girl.
            briefAttr.m_strRoleName = "???";
            briefAttr.m_bIsBoy = roomInfo.m_ThirdPlayerSex == 1 ? true : false;
            playerBase = PlayerManager.CreateLogic(briefAttr, true, null, null);
            m_ThirdPlayer.m_Player = playerBase;            
        }

        // Assigns the same list object, so the Clear in DestroyDivorceRoom also empties the list
        // held by roomInfo.
        m_AllDivorceActList = roomInfo.m_AllDivorceActList;
    }

    public static bool m_NeedThirdPlayer = false;
    public static DivorcePlayer m_MalePlayer = null;
    public static DivorcePlayer m_FemalePlayer = null;
    public static DivorcePlayer m_ThirdPlayer = null;

    public static List<PlayerBase> m_PlayerList = new List<PlayerBase>();
    public static List<DivorceActionInfo> m_AllDivorceActList = new List<DivorceActionInfo>();

#region 离婚登场操作

    /// <summary>
    /// Copies guest's logic onto targetGO and steps its physics setup one frame at a time. The copy
    /// is recorded in m_PlayerList so DestroyDivorcePlayer can remove it; a failed copy is not
    /// recorded.
    /// </summary>
    public static IEnumerator ReplacePlayer(PlayerBase guest, GameObject targetGO, PhysicsType pType)
    {
        PlayerBase player = PlayerManager.CopyLogic(guest, targetGO);
        if (player != null)
        {
            IEnumerator itor = player.CreatePhysics(true, pType);
            while (itor.MoveNext())
            {
                yield return null;
            }

            player.transform.localScale = Vector3.one;
            m_PlayerList.Add(player);
        }
    }
#endregion

#region 销毁离婚登场角色
    /// <summary>
    /// Waits until m_IsCreatingRoom is false before tearing down. It then releases the scene's
    /// divorce animations, clears the room and runs BackToWorld to completion.
    /// </summary>
    public static IEnumerator QuitDivorceRoom()
    {
        while (m_IsCreatingRoom)
        {
            yield return null;
        }

        if (CSceneBehaviour.Current != null)
        {
            DivorceScene curScene = CSceneBehaviour.Current.gameObject.GetComponent<DivorceScene>();
            if (curScene != null)
                curScene.ReleaseAllAnimation();
        }

        BackToWorldData dataBTW = new BackToWorldData();
        // Room and players are destroyed before the world transition starts.
        DestroyDivorceRoom();
        IEnumerator itor = MainLogic.BackToWorld(UIFlag.UI_World, dataBTW);
        while (itor.MoveNext())
            yield return null;
    }

    /// <summary>
    /// Resetting m_IsCreatingRoom here also ends the wait loop in any running QuitDivorceRoom.
    /// </summary>
    public static void DestroyDivorceRoom()
    {
        m_IsCreatingRoom = false;
        DestroyDivorcePlayer();

        m_AllDivorceActList.Clear();
    }

    /// <summary>
    /// Destroys the player first, then its pets by the same role ID, driving each step to
    /// completion one frame at a time.
    /// </summary>
    static IEnumerator DestoryPlayerAsync(PlayerBase newPlayer)
    {
        IEnumerator itor = newPlayer.DestroyPlayer();
        while (itor.MoveNext())
            yield return null;

        itor = PetData.DestoryPlayerPets(newPlayer.RoleAttr.RoleID);
        while (itor.MoveNext())
            yield return null;
    }

    /// <summary>
    /// Copies that are not the main player are destroyed asynchronously, and each slot is nulled
    /// before its coroutine starts. The main player is kept: it is only detached, moved to the
    /// origin with zero rotation, and its pet returned to the Pet layer.
    /// </summary>
    public static void DestroyDivorcePlayer()
    {
        m_MalePlayer = null;
        m_FemalePlayer = null;
        for (int i = 0; i < m_PlayerList.Count; ++i)
        {
            if (m_PlayerList[i] == null)
                continue;

            if (!CommonLogicData.IsMainPlayer(m_PlayerList[i].RoleAttr.RoleID))
            {
                PlayerBase original = m_PlayerList[i];
                m_PlayerList[i] = null;

                MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayerAsync(original));
            }
            else
            {
                m_PlayerList[i].transform.parent = null;
                m_PlayerList[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                m_PlayerList[i].transform.position = Vector3.zero;
                PetData.RefashPlayerEquipedPetLayer(m_PlayerList[i].RoleAttr.RoleID, GameLayer.Pet);
            }
        }
        m_PlayerList.Clear();
    }

    /// <summary>
    /// Destroys guest's logic player unless it is the main player, clearing guest.m_Player first. A
    /// null guest or a null player does nothing.
    /// </summary>
    public static IEnumerator DestroyPlayer(DivorcePlayer guest)
    {
        if (guest != null)
        {
            PlayerBase srcPlayer = (PlayerBase)guest.m_Player;
            if (srcPlayer != null && !CommonLogicData.IsMainPlayer(srcPlayer.RoleAttr.RoleID))
            {
                guest.m_Player = null;
                IEnumerator itor = srcPlayer.DestroyPlayer();
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    public static void AddDivorceActionInfo(GameMsg_S2C_ReciveDivorceAction msg)
    {
        // Moving from compulsory to normal state drops both action lists, so entries from the
        // compulsory proceeding are not kept alongside the new ones.
        if (m_DivorceState == (byte)DivorceState.DS_Compalsory &&
            msg.m_DivorceState == (byte)DivorceState.DS_Normal)
        {
            m_MainDivorceActList.Clear();
            m_SubDivorceActList.Clear();
        }
        // State and both sign flags are overwritten even when the message carries no action.
        m_DivorceState      = msg.m_DivorceState;
        m_MaleHasSign       = msg.m_MaleHasSign;
        m_FemaleHasSign     = msg.m_FemaleHasSign;

        if (msg.m_ActInfo != null)
        {
            if (msg.m_ActInfo.m_ActionType != (byte)MediaInvitationOpType.MIOT_None)
            {
                if (msg.m_ActInfo.m_ActionType == (byte)MediaInvitationOpType.MIOT_DivorceWish ||
                    msg.m_ActInfo.m_ActionType == (byte)MediaInvitationOpType.MIOT_CompulsoryDivorceWish)
                {
                    m_SubDivorceActList.Add(msg.m_ActInfo);
                    if (m_SubDivorceActList.Count > 20)
                        m_SubDivorceActList.RemoveAt(0);
                }
                else
                {
                    m_MainDivorceActList.Add(msg.m_ActInfo);
                    // For a plain divorce, the sender ID goes into m_DivorceeID and the ex is the
                    // other party. If the main player sent it, the ex is the receiver; otherwise
                    // it is the sender. For example, sender 5, receiver 9 and main player 9 give
                    // ex ID 5.
                    if (msg.m_ActInfo.m_ActionType == (byte)MediaInvitationOpType.MIOT_Divorce)
                    {
                        m_DivorceeID = msg.m_ActInfo.m_SenderID;
                        if (CommonLogicData.IsMainPlayer(m_DivorceeID))
                        {
                            m_ExRoleId  = msg.m_ActInfo.m_ReciverID;
                            m_ExName    = msg.m_ActInfo.m_ReciverName;
                        }
                        else
                        {
                            m_ExRoleId  = msg.m_ActInfo.m_SenderID;
                            m_ExName    = msg.m_ActInfo.m_SenderName;
                        }
                    }
                    else if (msg.m_ActInfo.m_ActionType == (byte)MediaInvitationOpType.MIOT_CompalsoryDivorce ||
                             msg.m_ActInfo.m_ActionType == (byte)MediaInvitationOpType.MIOT_CompulsoryAgree ||
                             msg.m_ActInfo.m_ActionType == (byte)MediaInvitationOpType.MIOT_CompulsoryRefuse)
                    {
                        // A compulsory divorce, agree or refuse action clears the couple cache.
                        CoupleData.ClearCoupleCache();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns tracks in order and loops: with three tracks, calls return indexes 0, 1 and 2, then
    /// the stored index 3 is reset to 0. An empty list returns string.Empty and leaves the index
    /// untouched.
    /// </summary>
    public static string GetNextMusicName()
    {
        string musicName = string.Empty;
        if (m_DivorceMusic.Count > 0)
        {
            if (m_DivorceMusicIndex < 0 || m_DivorceMusicIndex >= m_DivorceMusic.Count)
                m_DivorceMusicIndex = 0;
            musicName = m_DivorceMusic[m_DivorceMusicIndex];
            m_DivorceMusicIndex++;
        }

        return musicName;        
    }

    public static List<uint> GetGiftList()
    {
        Sex_Type sex = GetCoupleSexType();
        if (sex == Sex_Type.Male)
            return m_DivorceMaleGiftList;
        else
            return m_DivorceFemaleGiftList;
    }

    /// <summary>
    /// Returns the main player's own sex when m_SmallRoleId is nonzero, and the opposite sex when
    /// it is 0. So a boy main player gets the male gift list only in the first case.
    /// </summary>
    private static Sex_Type GetCoupleSexType()
    {
        Sex_Type sex = Sex_Type.Male;
        if (m_SmallRoleId != 0)
            sex = CommonLogicData.MainPlayer.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
        else
            sex = CommonLogicData.MainPlayer.RoleAttr.IsBoy ? Sex_Type.Female : Sex_Type.Male;

        return sex;
    }
    #endregion
}
