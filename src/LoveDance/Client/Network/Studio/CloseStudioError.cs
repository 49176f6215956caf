namespace LoveDance.Client.Network.Studio
{
	/// <summary>
	/// Why the server refused to close the studio (GameMsg_S2C_CloseStudioFail); tip "Stuido_CloseFail_" + name.
	/// </summary>
	public enum CloseStudioError
	{
		NotHost = 1,
		NotInStudio,
	}
}
