using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using UnityEngine;

/// <summary>
/// The room's stage in the room scene: four dancer seats in front, four audience seats behind,
/// each open or closed and lit in its dancer's team colour; the room's players stand at their
/// seats in the room style. The room screen reads the seats' screen points to place its marks.
/// </summary>
public class RoomScene : MonoBehaviour
{
    private static readonly Vector3[] s_DancerSeat = { new Vector3(-3f, 0.01f, 0f), new Vector3(-1f, 0.01f, 0f), new Vector3(1f, 0.01f, 0f), new Vector3(3f, 0.01f, 0f) };
    private static readonly Vector3[] s_AudienceSeat = { new Vector3(-3f, 0.01f, 4f), new Vector3(-1f, 0.01f, 4f), new Vector3(1f, 0.01f, 4f), new Vector3(3f, 0.01f, 4f) };

    private byte m_SceneID = 0;
    private RoomPosState[] m_DancerPosState = new RoomPosState[RoomData.MAX_POS];
    private RoomPosState[] m_AudiencePosState = new RoomPosState[RoomData.MAX_POS];
    private bool[] m_DancerSeated = new bool[RoomData.MAX_POS];
    private bool[] m_AudienceSeated = new bool[RoomData.MAX_POS];
    private RoleRoomState[] m_PlayerState = new RoleRoomState[RoomData.MAX_POS];
    private bool[] m_PlayerHost = new bool[RoomData.MAX_POS];
    private RoomTeamColor[] m_LightCurtain = new RoomTeamColor[RoomData.MAX_POS];

    public byte SceneID
    {
        get { return m_SceneID; }
    }

    public void ChangeScene(byte sceneID, bool bFirst = false)
    {
        m_SceneID = sceneID;
    }

    public void ChangePosState(RoleRoomType type, int pos, RoomPosState state, bool bHasPlayer)
    {
        if (pos < 0 || pos >= RoomData.MAX_POS)
        {
            return;
        }
        if (type == RoleRoomType.Dancer)
        {
            m_DancerPosState[pos] = state;
            m_DancerSeated[pos] = bHasPlayer;
        }
        else if (type == RoleRoomType.Audience)
        {
            m_AudiencePosState[pos] = state;
            m_AudienceSeated[pos] = bHasPlayer;
        }
    }

    public RoomPosState GetPosState(RoleRoomType type, int pos)
    {
        return type == RoleRoomType.Dancer ? m_DancerPosState[pos] : m_AudiencePosState[pos];
    }

    public bool HasPlayer(RoleRoomType type, int pos)
    {
        return type == RoleRoomType.Dancer ? m_DancerSeated[pos] : m_AudienceSeated[pos];
    }

    /// <summary>
    /// A dancer seat's state sign: the state and host mark of who sits there, none when empty.
    /// </summary>
    public void ChangePlayerState(int pos, RoleRoomState state, bool bIsHost, bool bHasPlayer)
    {
        if (pos >= 0 && pos < RoomData.MAX_POS)
        {
            m_PlayerState[pos] = bHasPlayer ? state : RoleRoomState.None;
            m_PlayerHost[pos] = bHasPlayer && bIsHost;
            m_DancerSeated[pos] = bHasPlayer;
        }
    }

    public RoleRoomState GetPlayerState(int pos)
    {
        return m_PlayerState[pos];
    }

    public bool IsHostAt(int pos)
    {
        return m_PlayerHost[pos];
    }

    public void SetLightCurtainState(int pos, RoomTeamColor teamColor)
    {
        if (pos >= 0 && pos < RoomData.MAX_POS)
        {
            m_LightCurtain[pos] = teamColor;
        }
    }

    public RoomTeamColor GetLightCurtainState(int pos)
    {
        return m_LightCurtain[pos];
    }

    public static Vector3 GetSeatPosition(RoleRoomType type, int pos)
    {
        return type == RoleRoomType.Audience ? s_AudienceSeat[pos] : s_DancerSeat[pos];
    }

    /// <summary>
    /// The scene is up: every player of the room goes to its seat, in the room style when bNewStyle.
    /// </summary>
    public void PlayerEnterScene(bool bNewStyle)
    {
        for (int pos = 0; pos < RoomData.MAX_POS; pos++)
        {
            PlaceAt(RoleRoomType.Dancer, pos, bNewStyle);
            PlaceAt(RoleRoomType.Audience, pos, bNewStyle);
            RoomPlayer dancer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, pos);
            if (dancer != null)
            {
                SetLightCurtainState(pos, dancer.TeamColor);
            }
        }
    }

    void PlaceAt(RoleRoomType type, int pos, bool bNewStyle)
    {
        RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(type, pos);
        PlayerBase player = roomPlayer != null ? RoomData.GetRoomPlayerByID(roomPlayer.RoleID) : null;
        if (player != null)
        {
            player.transform.position = GetSeatPosition(type, pos);
            player.transform.rotation = Quaternion.Euler(Vector3.up * 180f);
            if (bNewStyle)
            {
                player.CurrentStyle = PlayerStyleType.Room;
            }
        }
    }

    /// <summary>
    /// A player who came in while the scene is up takes its seat.
    /// </summary>
    public void PlacePlayer(RoleRoomType type, int pos, PlayerBase player)
    {
        if (pos >= 0 && pos < RoomData.MAX_POS && player != null)
        {
            player.transform.position = GetSeatPosition(type, pos);
            player.transform.rotation = Quaternion.Euler(Vector3.up * 180f);
            player.CurrentStyle = PlayerStyleType.Room;
        }
    }

    /// <summary>
    /// The screen points of the four dancer seats and then the four audience seats.
    /// </summary>
    public Vector3[] GetTransScreenPos()
    {
        List<Vector3> points = new List<Vector3>();
        Camera sceneCamera = CommonValue.CurrentSceneCamera;
        for (int n = 0; n < 2; n++)
        {
            Vector3[] seats = n == 0 ? s_DancerSeat : s_AudienceSeat;
            for (int i = 0; i < seats.Length; i++)
            {
                points.Add(sceneCamera != null ? sceneCamera.WorldToScreenPoint(seats[i]) : seats[i]);
            }
        }
        return points.ToArray();
    }
}
