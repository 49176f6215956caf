using System.Collections.Generic;
using LoveDance.Client.Common;

/// <summary>
/// A player of the room: who, its seat (room type and position), state, team, whether it hosts,
/// its marks in the song, its vehicle and the pet skills cast for it in the song.
/// </summary>
public partial class RoomPlayer
{
    public uint RoleID = 0;
    public string RoleName = string.Empty;
    public bool IsBoy = false;
    public byte RoleSex = 0;
    public RoleRoomType RoleType = RoleRoomType.None;
    public int RolePos = 0;
    public RoleRoomState RoleState = RoleRoomState.None;
    public RoomTeamColor TeamColor = RoomTeamColor.NONE;
    public byte m_HBTeam = 0;

    public HeartBeatTeam HBTeam
    {
        get { return (HeartBeatTeam)m_HBTeam; }
    }
    public bool IsHost = false;
    public bool IsVIP = false;
    public ushort VIPLevel = 0;
    public bool IsBoss = false;
    public int HotValue = 0;
    public RoomMark MarkInfo = new RoomMark();

    public uint m_nCurVehicleID = 0;
    public uint m_nCurVehicleOwnerID = 0;
    public int m_nCurVehiclePos = 0;

    private List<ushort> m_PetSkill = new List<ushort>();

    public void AddPetSkill(List<ushort> skillList)
    {
        m_PetSkill.AddRange(skillList);
    }

    public bool CheckHasPetSkill()
    {
        return m_PetSkill.Count > 0;
    }

    public void ClearPetSkill()
    {
        m_PetSkill.Clear();
    }
}
