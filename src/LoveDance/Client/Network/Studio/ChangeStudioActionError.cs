namespace LoveDance.Client.Network.Studio
{
	/// <summary>
	/// Why the studio's group action could not be changed (GameMsg_S2C_ChangeMovementFail); tip "Studio_ChangeActionFail_" + name.
	/// </summary>
	public enum ChangeStudioActionError
	{
		NotHost = 1,
		ActionNotOwned,
	}
}
