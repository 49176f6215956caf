namespace LoveDance.Client.Network.Studio
{
	/// <summary>
	/// Why a role could not be sent out of the studio (GameMsg_S2C_StudioKickOutPlayerFail); tip "Stuido_KickPlayerError_" + name.
	/// </summary>
	public enum KickStudioPlayerError
	{
		NotHost = 1,
		PlayerNotInStudio,
	}
}
