using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroupChallenge;
using LoveDance.Client.Network.Room;
using UnityEngine;

/// <summary>
/// The room's players as the server sends them: each gets a room player and a logic player (the
/// main player's own for the player itself) with its pet (RoomData.Pets.cs); their bodies are made when the room
/// scene is, and destroyed when they leave.
/// </summary>
public static partial class RoomData
{
    /// <summary>
    /// Set where the pets of the room's players are made, built and destroyed with them.
    /// </summary>
    static partial void CreatePlayerPet(RoomMsgPlayer msgPlayer);
    static partial void CreatePetPhysics(uint roleID, List<IEnumerator> createList);
    static partial void DestroyPlayerPet(uint roleID);

    static RoomPlayer CreateRoomPlayer(RoomMsgPlayer msgPlayer)
    {
        RoomPlayer player = new RoomPlayer();
        player.RoleID = msgPlayer.m_nRoleID;
        player.RoleName = msgPlayer.m_strRoleName;
        player.IsBoy = msgPlayer.m_nSex == 1;
        player.RoleSex = msgPlayer.m_nSex;
        player.RoleType = (RoleRoomType)msgPlayer.m_nRoleType;
        player.RolePos = msgPlayer.m_nRolePos;
        player.RoleState = (RoleRoomState)msgPlayer.m_nRoleState;
        player.TeamColor = (RoomTeamColor)msgPlayer.m_nRoleTeamColor;
        player.IsHost = msgPlayer.m_bIsHost;
        player.IsVIP = msgPlayer.m_bIsVIP;
        player.VIPLevel = msgPlayer.m_nVIPLevel;
        return player;
    }

    static PlayerBase CreateLogicPlayer(RoomMsgPlayer msgPlayer)
    {
        PlayerBase player = CommonLogicData.IsMainPlayer(msgPlayer.m_nRoleID) ? CommonLogicData.MainPlayer : PlayerManager.CreateLogic(msgPlayer.GetBriefAttr(), true, msgPlayer.m_ItemPacket, msgPlayer.m_GenePacket);
        if (player != null)
        {
            CreatePlayerPet(msgPlayer);
        }
        return player;
    }

    static void AddMsgPlayer(RoomMsgPlayer msgPlayer)
    {
        AddPlayer(CreateRoomPlayer(msgPlayer), CreateLogicPlayer(msgPlayer));
    }

    /// <summary>
    /// A room made or entered: its settings, its chosen music and every dancer and spectator.
    /// </summary>
    public static void Serialize(RoomWholeInfo roomInfo)
    {
        RoomID = roomInfo.m_nRoomID;
        RoomName = roomInfo.m_strRoomName;
        HasPwd = roomInfo.m_bHasPwd;
        RoomPwd = roomInfo.m_strRoomPwd;
        RoomType = (CreateRoomType)roomInfo.m_nRoomType;
        RoomColor = roomInfo.m_nRoomColor;
        ChangeChoosedMusic(roomInfo.m_nScene, roomInfo.m_nMusic, (SongMode)roomInfo.m_nMode, (SongLevel)roomInfo.m_nLevel);
        for (int i = 0; i < roomInfo.m_ListDancer.Count; i++)
        {
            AddMsgPlayer(roomInfo.m_ListDancer[i]);
        }
        for (int i = 0; i < roomInfo.m_ListAudience.Count; i++)
        {
            AddMsgPlayer(roomInfo.m_ListAudience[i]);
        }
        IsHost = roomInfo.m_bIsHost;
    }

    public static void SerializeLiveRoom(RoomWholeInfo roomInfo)
    {
        Serialize(roomInfo);
        RoomStatus = LiveRoomStatus.Idle;
    }

    /// <summary>
    /// Rooms the player dances alone in: the player at the first seat.
    /// </summary>
    static void SerializeSoloRoom(CreateRoomType roomType, byte scene, ushort music, byte mode, byte level)
    {
        RoomType = roomType;
        ChangeChoosedMusic(scene, music, (SongMode)mode, (SongLevel)level);
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        RoomPlayer me = new RoomPlayer();
        me.RoleID = CommonLogicData.MainPlayerID;
        me.RoleName = mainPlayer != null ? mainPlayer.RoleAttr.RoleName : string.Empty;
        me.RoleType = RoleRoomType.Dancer;
        me.RoleState = RoleRoomState.Ready;
        me.IsHost = true;
        AddPlayer(me, mainPlayer);
    }

    /// <summary>
    /// A lantern stage: the player, and on a boss stage the boss at the second seat.
    /// </summary>
    public static void SerializeLanternRoom(LanternRoomInfo roomInfo)
    {
        SerializeSoloRoom(CreateRoomType.Lantern, roomInfo.m_SceneID, roomInfo.m_SongID, roomInfo.m_Mode, roomInfo.m_Level);
        if (LanternData.m_CurStageInfo != null && LanternData.m_CurStageInfo.m_IsBossStage)
        {
            RoomPlayer boss = new RoomPlayer();
            boss.RoleType = RoleRoomType.Dancer;
            boss.RolePos = 1;
            boss.RoleState = RoleRoomState.Ready;
            boss.IsBoss = true;
            AddPlayer(boss, CommonLogicData.NpcPlayer);
        }
    }

    public static void SerializeChallengeRoom(ChallengeRoomInfo roomInfo)
    {
        SerializeSoloRoom(CreateRoomType.Challenge, roomInfo.m_nSceneID, roomInfo.m_nSongID, roomInfo.m_nMode, roomInfo.m_nLevel);
    }

    /// <summary>
    /// A player came in: it is seated, and when the room scene is up its body is made there.
    /// </summary>
    public static void EnterPlayer(RoomMsgPlayer msgPlayer)
    {
        RoomPlayer roomPlayer = CreateRoomPlayer(msgPlayer);
        PlayerBase player = CreateLogicPlayer(msgPlayer);
        AddPlayer(roomPlayer, player);
        if (player != null && !IsCreatingRoom && CSceneBehaviour.Current != null)
        {
            MainCoroutine.mainCoroutine.StartCoroutine(CreatePlayerPhysics(roomPlayer, player));
        }
    }

    public static void LiveRoomEnterPlayer(RoomMsgPlayer msgPlayer)
    {
        EnterPlayer(msgPlayer);
    }

    static IEnumerator CreatePlayerPhysics(RoomPlayer roomPlayer, PlayerBase player)
    {
        IEnumerator itor = player.CreatePhysics(true, PhysicsType.Player);
        while (itor.MoveNext())
        {
            yield return null;
        }
        List<IEnumerator> petList = new List<IEnumerator>();
        CreatePetPhysics(player.RoleAttr.RoleID, petList);
        for (int i = 0; i < petList.Count; i++)
        {
            while (petList[i].MoveNext())
            {
                yield return null;
            }
        }
        RoomScene roomScene = CSceneBehaviour.Current != null ? CSceneBehaviour.Current.GetComponent<RoomScene>() : null;
        if (roomScene != null)
        {
            roomScene.PlacePlayer(roomPlayer.RoleType, roomPlayer.RolePos, player);
        }
    }

    /// <summary>
    /// The bodies of every other player of the room, made side by side a step a frame.
    /// </summary>
    public static IEnumerator CreateAllRoomPlayer()
    {
        List<IEnumerator> createList = new List<IEnumerator>();
        List<PlayerBase> players = GetLogicPlayers();
        for (int i = 0; i < players.Count; i++)
        {
            if (!CommonLogicData.IsMainPlayer(players[i].RoleAttr.RoleID) && players[i] != CommonLogicData.NpcPlayer)
            {
                createList.Add(players[i].CreatePhysics(true, PhysicsType.Player));
                CreatePetPhysics(players[i].RoleAttr.RoleID, createList);
            }
        }
        while (createList.Count != 0)
        {
            yield return null;
            for (int i = createList.Count - 1; i >= 0; i--)
            {
                if (!createList[i].MoveNext())
                {
                    createList.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// A player left its seat; its body goes, unless it is the player itself.
    /// </summary>
    public static void QuitPlayer(RoleRoomType type, int pos)
    {
        RoomPlayerData data = RemovePlayer(type, pos);
        if (data != null && data.mPlayer != null && !CommonLogicData.IsMainPlayer(data.mRoomPlayer.RoleID) && data.mPlayer != CommonLogicData.NpcPlayer)
        {
            MainCoroutine.mainCoroutine.StartCoroutine(DestroyPlayerAsync(data.mPlayer));
        }
    }

    public static void LiveRoomQuitPlayer(RoleRoomType type, int pos, uint roleID)
    {
        RoomPlayer player = GetPlayerInfoByPos(type, pos);
        if (player != null && player.RoleID == roleID)
        {
            QuitPlayer(type, pos);
        }
    }

    /// <summary>
    /// The live room's seats as the judges set them: the dancers now, the player's own place
    /// and the audience; who moved keeps its body.
    /// </summary>
    public static void UpdateLiveRoomPlayer(List<RoomMsgPlayer> dancerList, RoleRoomType selfRoomType, bool isOperator, List<RoomMsgPlayer> audienceList)
    {
        List<RoomPlayerData> old = new List<RoomPlayerData>(DancerList);
        old.AddRange(AudienceList);
        DancerList.Clear();
        AudienceList.Clear();
        List<RoomMsgPlayer> seated = new List<RoomMsgPlayer>(dancerList);
        seated.AddRange(audienceList);
        for (int i = 0; i < seated.Count; i++)
        {
            RoomPlayerData kept = null;
            for (int n = 0; n < old.Count && kept == null; n++)
            {
                if (old[n].mRoomPlayer.RoleID == seated[i].m_nRoleID)
                {
                    kept = old[n];
                    old.RemoveAt(n);
                }
            }
            RoomPlayer roomPlayer = CreateRoomPlayer(seated[i]);
            AddPlayer(roomPlayer, kept != null ? kept.mPlayer : CreateLogicPlayer(seated[i]));
        }
        for (int n = 0; n < old.Count; n++)
        {
            if (old[n].mPlayer != null && !CommonLogicData.IsMainPlayer(old[n].mRoomPlayer.RoleID))
            {
                MainCoroutine.mainCoroutine.StartCoroutine(DestroyPlayerAsync(old[n].mPlayer));
            }
        }
        SelfRoomType = isOperator ? RoleRoomType.Operator : selfRoomType;
    }

    static IEnumerator DestroyPlayerAsync(PlayerBase player)
    {
        uint roleID = player.RoleAttr.RoleID;
        IEnumerator itor = player.DestroyPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }
        DestroyPlayerPet(roleID);
    }

    static partial void DestroyRoomPlayers()
    {
        List<PlayerBase> players = GetLogicPlayers();
        for (int i = 0; i < players.Count; i++)
        {
            if (!CommonLogicData.IsMainPlayer(players[i].RoleAttr.RoleID) && players[i] != CommonLogicData.NpcPlayer)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(DestroyPlayerAsync(players[i]));
            }
        }
    }
}
