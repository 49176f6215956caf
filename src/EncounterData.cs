/*
 * Keeps one encounter room's state in static fields: the guest roster with a logic player per
 * guest, the scene copies made from them, photo capture data by index, and the reward results.
 * SerializeEncounterRoom builds the roster, and ReplacePlayer places copies into the scene and
 * records them in m_EncounterPlayer. DestroyRoom, directly or through QuitRoom, destroys those
 * copies and the photo textures. AddPhotoData stores photos, and OnTakePhotoSuc writes one to disk
 * and reports the outcome through an Android toast.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Capture;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Divorce;
using LoveDance.Client.Network.Encounter;
using LoveDance.Client.Network.Gene;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.Item;

//缘来舞里玩家
public class EncounterRoomPlayer
{
    public uint m_RoleId = 0;
    public string m_RoleName = string.Empty;
    /// <summary>
    /// GetBriefAttr treats 1 as boy and any other value as girl.
    /// </summary>
    public byte m_RoleSex = 0;
    public byte m_RoleSkin = 0;
    public string m_DanceGroupName = string.Empty;
    public byte m_DanceGroupPos = 0;
    public UInt16 m_DanceGroupBadgeId = 0;
    public UInt16 m_DanceGroupEffectId = 0;
    public bool m_IsHost = false;

    //玩家类型
    public byte m_PlayerType = 0;
    //vip开通信息
    public bool m_bIsVIP = false;
    public ushort m_nVIPLevel = 0;

    //移动类型
    public byte m_nMoveType = 0;
    public NetReadBuffer m_ItemPacket = null;
    public NetReadBuffer m_GenePacket = null;
    public PlayerPet m_PlayerPet = null;

    /// <summary>
    /// Logic player built by SerializeEncounterRoom; for the main player's entry this is MainPlayer
    /// itself.
    /// </summary>
    public PlayerBase m_Player = null;

    /// <summary>
    /// Converts to the BriefAttr that PlayerManager.CreateLogic takes. Badge and effect IDs are
    /// narrowed from ushort to byte, which in an unchecked context keeps the low 8 bits, so 300
    /// becomes 44.
    /// </summary>
    public BriefAttr GetBriefAttr()
    {
        BriefAttr briefAttr = new BriefAttr();
        briefAttr.m_nRoleID = m_RoleId;
        briefAttr.m_strRoleName = m_RoleName;
        briefAttr.m_bIsBoy = m_RoleSex == 1 ? true : false;
        briefAttr.m_nSkinColor = m_RoleSkin;
        briefAttr.m_strDanceGroup = m_DanceGroupName;
        briefAttr.m_nDanceGroupPos = m_DanceGroupPos;
        briefAttr.m_nBadgeId = (byte)m_DanceGroupBadgeId;
        briefAttr.m_nEffectId = (byte)m_DanceGroupEffectId;
        briefAttr.m_bIsVIP = m_bIsVIP;
        briefAttr.m_nVIPLevel = m_nVIPLevel;

        return briefAttr;
    }
}

public class EncounterData
{
    /// <summary>
    /// QuitRoom waits while this is true, and DestroyRoom resets it.
    /// </summary>
    public static bool m_IsCreatingRoom = false;
    /// <summary>
    /// Roster entry matched to the main player, or null until one matches.
    /// </summary>
    public static EncounterRoomPlayer m_MeInfo = null;
    /// <summary>
    /// Scene copies made by ReplacePlayer; an entry may be null when a copy failed.
    /// </summary>
    public static List<PlayerBase> m_EncounterPlayer = new List<PlayerBase>();
    public static List<EncounterRoomPlayer> m_GuestList = new List<EncounterRoomPlayer>();
    /// <summary>
    /// Capture data keyed by photo index. DestroyRoom destroys each texture before clearing it.
    /// </summary>
    public static Dictionary<int, CaptureData> m_EncounterPhotoDataDic = new Dictionary<int, CaptureData>();
    public static List<EncounterPhotoInfo> m_EncounterPhotoInfoList = new List<EncounterPhotoInfo>();
    public static List<RewardItemElem> m_RewardList = new List<RewardItemElem>();

    /// <summary>
    /// Appends one entry per message guest to m_GuestList without clearing it first. The main
    /// player's entry reuses MainPlayer and becomes m_MeInfo. Every other guest gets a new logic
    /// player built from its brief attributes and its item and gene packets.
    /// </summary>
    public static void SerializeEncounterRoom(EncounterRoomWholeInfo roomInfo)
    {
        for (int i = 0; i < roomInfo.m_GuestList.Count; ++i)
        {
            EncounterRoomMsgPlayer msgGuest = roomInfo.m_GuestList[i];
            EncounterRoomPlayer guest = new EncounterRoomPlayer();
            guest.m_RoleId = msgGuest.m_RoleId;
            guest.m_RoleName = msgGuest.m_RoleName;
            guest.m_RoleSex = msgGuest.m_RoleSex;
            guest.m_RoleSkin = msgGuest.m_RoleSkin;
            guest.m_DanceGroupName = msgGuest.m_DanceGroupName;
            guest.m_DanceGroupPos = msgGuest.m_DanceGroupPos;
            guest.m_DanceGroupBadgeId = msgGuest.m_DanceGroupBadgeId;
            guest.m_DanceGroupEffectId = msgGuest.m_DanceGroupEffectId;
            guest.m_IsHost = msgGuest.m_IsHost;
            guest.m_PlayerType = msgGuest.m_PlayerType;
            guest.m_bIsVIP = msgGuest.m_bIsVIP;
            guest.m_nVIPLevel = msgGuest.m_nVIPLevel;
            guest.m_nMoveType = msgGuest.m_nMoveType;
            guest.m_ItemPacket = msgGuest.m_ItemPacket;
            guest.m_GenePacket = msgGuest.m_GenePacket;
            guest.m_PlayerPet = msgGuest.m_PlayerPet;
            m_GuestList.Add(guest);

            if (guest.m_RoleId > 0 && CommonLogicData.IsMainPlayer(guest.m_RoleId))
                m_MeInfo = guest;

            PlayerBase playerBase = null;

            // This holds only for the guest matched just above, since guest is a freshly created
            // object.
            if (m_MeInfo == guest)
                playerBase = CommonLogicData.MainPlayer;
            else
                playerBase = PlayerManager.CreateLogic(guest.GetBriefAttr(), true, guest.m_ItemPacket, guest.m_GenePacket);

            if (playerBase != null)
                playerBase.PlayerMoveType = (PlayerMoveType)guest.m_nMoveType;
            guest.m_Player = playerBase;
        }
    }

    /// <summary>
    /// Waits for room creation to finish, destroys the room, then runs BackToWorld to completion.
    /// </summary>
    public static IEnumerator QuitRoom()
    {
        while (m_IsCreatingRoom)
        {
            yield return null;
        }

        BackToWorldData dataBTW = new BackToWorldData();
        DestroyRoom();
        IEnumerator itor = MainLogic.BackToWorld(UIFlag.UI_World, dataBTW);
        while (itor.MoveNext())
            yield return null;
    }

    public static void DestroyRoom()
    {
        m_IsCreatingRoom = false;
        DestroyEncounterPlayer();
        // Textures are Unity objects and are destroyed explicitly here; clearing the dictionary
        // only drops the references.
        foreach (KeyValuePair<int, CaptureData> kvp in m_EncounterPhotoDataDic)
        {
            CaptureData item = kvp.Value;
            Texture2D tex2D = item.m_Texture;
            if (tex2D != null)
                GameObject.Destroy(tex2D);
        }
        m_EncounterPhotoDataDic.Clear();
    }

    /// <summary>
    /// Starts a destroy coroutine for each non-null copy, nulling each slot first, then empties the
    /// list.
    /// </summary>
    public static void DestroyEncounterPlayer()
    {
        for (int i = 0; i < m_EncounterPlayer.Count; ++i)
        {
            PlayerBase original = m_EncounterPlayer[i];
            m_EncounterPlayer[i] = null;
            if (original != null)
                MainCoroutine.mainCoroutine.StartCoroutine(original.DestroyPlayer());
        }
        m_EncounterPlayer.Clear();
    }

    /// <summary>
    /// Destroys guest's logic player unless it is the main player, clearing guest.m_Player first. A
    /// null guest or a null player does nothing.
    /// </summary>
    public static IEnumerator DestroyPlayer(EncounterRoomPlayer guest)
    {
        if (guest != null)
        {
            PlayerBase srcPlayer = guest.m_Player;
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

    /// <summary>
    /// Copies the guest's logic player onto targetGO and builds its physics. For NPC, AI and robot
    /// guests it then strips the hand, shoulder, wing and hip parts and each gene effect, finishing
    /// each unload before the next. The result is added to m_EncounterPlayer even when the copy is
    /// null.
    /// </summary>
    public static IEnumerator ReplacePlayer(EncounterRoomPlayer guest, GameObject targetGO, PhysicsType pType)
    {
        PlayerBase player = PlayerManager.CopyLogic(guest.m_Player, targetGO);
        if (player != null)
        {
            IEnumerator itor = player.CreatePhysics(true, pType);
            while (itor.MoveNext())
            {
                yield return null;
            }            

            player.transform.localScale = Vector3.one;

            if (guest.m_PlayerType == (byte)PlayerType.PT_NPC ||
                guest.m_PlayerType == (byte)PlayerType.PT_AI || 
                guest.m_PlayerType == (byte)PlayerType.PT_RobotPlayer)
            {
                itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_LeftHand, true, false);
                while (itor.MoveNext())
                    yield return null;

                itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_RightHand, true, false);
                while (itor.MoveNext())
                    yield return null;

                itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Shoulders, true, false);
                while (itor.MoveNext())
                    yield return null;

                itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Wing, true, false);
                while (itor.MoveNext())
                    yield return null;

                itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Hip, true, false);
                while (itor.MoveNext())
                    yield return null;

                // Gene effects are unloaded only when the player has gene data.
                if (player.RoleGene != null)
                {
                    Dictionary<UInt16, GeneData> allGene = player.RoleGene.AllGene;
                    foreach (KeyValuePair<ushort, GeneData> kvp in allGene)
                    {
                        itor = player.UnloadEffectPartAsync(kvp.Key, false);
                        while (itor.MoveNext()) 
                            yield return null;
                    }
                }
            }
        }
        m_EncounterPlayer.Add(player);
    }

    /// <summary>
    /// Stores capture data for an index. Adding an index that already exists releases the old
    /// data's images before the new data takes its slot, and the slot is null during the release.
    /// </summary>
    public static void AddPhotoData(int photoIndex, CaptureData data)
    {
        if (!m_EncounterPhotoDataDic.ContainsKey(photoIndex))
        {
            m_EncounterPhotoDataDic.Add(photoIndex, data);
        }
        else
        {
            CaptureData value = m_EncounterPhotoDataDic[photoIndex];
            m_EncounterPhotoDataDic[photoIndex] = null;
            value.ReleaseImageAll();           
            m_EncounterPhotoDataDic[photoIndex] = data;
        }
    }

    /// <summary>
    /// Writes the stored capture for photoIndex to disk; an unknown index does nothing.
    /// </summary>
    public static void OnTakePhotoSuc(int photoIndex)
    {
        CaptureData captureData = GetCaptureData(photoIndex);
        if (captureData != null)
            SavePhoto(captureData);
    }

    public static CaptureData GetCaptureData(int photoIndex)
    {
        if (m_EncounterPhotoDataDic.ContainsKey(photoIndex))
            return m_EncounterPhotoDataDic[photoIndex];

        return null;
    }

    public static EncounterPhotoInfo GetEncounterPhotoInfo(int photoIndex)
    {
        for (int i = 0; i < m_EncounterPhotoInfoList.Count; ++i)
        {
            if (m_EncounterPhotoInfoList[i].m_PhotoIndex == photoIndex)
                return m_EncounterPhotoInfoList[i];
        }

        return null;
    }

    static void SavePhoto(CaptureData captureData)
    {
        if (captureData == null)
            return;

        string path = string.Empty;
        // Parent path and file name are joined directly, so m_AbsoluteParentPath must end with a
        // separator: photos/ plus a.jpg gives photos/a.jpg.
        path = captureData.m_AbsoluteParentPath + captureData.m_FileName;
        // An exception from creating the folder, writing the file or showing the success toast
        // lands in the catch. The catch shows the failure toast and logs a warning.
        try
        {
            if (!Directory.Exists(captureData.m_AbsoluteParentPath))
            {
                Directory.CreateDirectory(captureData.m_AbsoluteParentPath);
            }
            
            File.WriteAllBytes(path, captureData.m_Bytes);

            //Android提示
            using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                // Gets the current activity from Unity's player class and calls its showToast with
                // the success tip and the folder path.
                using (AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("showToast", SystemTips.GetTipsContent("CapturePhoto_Tip_Suc", string.Empty, captureData.m_AbsoluteParentPath));
                }
            }
        }
        catch (Exception e)
        {
            using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("showToast", SystemTips.GetTipsContent("CapturePhoto_Tip_Fail"));
                }
            }
            Debug.LogWarning("Save screenShot image failed." + e);
            return;
        }
    }

    /// <summary>
    /// Replaces both result lists with the message's entries, filling this class's own lists
    /// element by element.
    /// </summary>
    public static void SerilizeReward(GameMsg_S2C_GetEncounterReward msg)
    {
        m_EncounterPhotoInfoList.Clear();

        for(int i = 0; i < msg.m_EncounterPhotoInfoList.Count; ++i)
        {
            m_EncounterPhotoInfoList.Add(msg.m_EncounterPhotoInfoList[i]);
        }

        m_RewardList.Clear();

        for (int i = 0; i < msg.m_RewardList.Count; ++i)
        {
            m_RewardList.Add(msg.m_RewardList[i]);
        }
    }

    /// <summary>
    /// Passes the disconnect on to the current scene's EncounterScene component when both exist.
    /// </summary>
    public static void OnDisconnect()
    {
        EncounterScene curScene = null;
        if (CSceneBehaviour.Current != null)
        {
            curScene = CSceneBehaviour.Current.GetComponent<EncounterScene>();
            if (curScene != null)
            {
                curScene.OnDisconnect();
            }
        }
    }
}
