/// <summary>
/// An invitation to ride in a role's vehicle: who invites, which vehicle, and in which scene.
/// </summary>
public class VehicleInviteInfo
{
	public uint m_nInviteID = 0;
	public string m_strInviteName = string.Empty;
	public uint m_nVehicleID = 0;
	public ushort m_nSceneID = 0;
}
