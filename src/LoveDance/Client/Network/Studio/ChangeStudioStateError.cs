namespace LoveDance.Client.Network.Studio
{
	/// <summary>
	/// Why the studio could not change state (GameMsg_S2C_StudioChangeStateFail); tip "Stuido_ChangeStateError_" + name.
	/// </summary>
	public enum ChangeStudioStateError
	{
		NotHost = 1,
		NotAllReady,
	}
}
