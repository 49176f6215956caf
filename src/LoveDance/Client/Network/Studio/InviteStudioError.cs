namespace LoveDance.Client.Network.Studio
{
	/// <summary>
	/// Why an invitation to the studio failed (GameMsg_S2C_InviteStudioPlayerFail); tip "Studio_InviteFail_" + name.
	/// </summary>
	public enum InviteStudioError
	{
		StudioFull = 1,
		PlayerOffline,
		PlayerBusy,
	}
}
