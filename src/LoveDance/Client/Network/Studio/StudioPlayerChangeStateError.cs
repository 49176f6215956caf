namespace LoveDance.Client.Network.Studio
{
	/// <summary>
	/// Why a role of the studio could not change state (GameMsg_S2C_StudioChangePlayerStateFail); tip "Stuido_ChangePlayerStateFail_" + name.
	/// </summary>
	public enum StudioPlayerChangeStateError
	{
		NotInStudio = 1,
		StudioBegun,
	}
}
