namespace LoveDance.Client.Network.Studio
{
	/// <summary>
	/// Why the studio could not be renewed (GameMsg_S2C_StudioRenewFail); tip "Studio_RenewFail_" + name.
	/// </summary>
	public enum RenewStudioError
	{
		NotHost = 1,
		MoneyNotEnough,
	}
}
