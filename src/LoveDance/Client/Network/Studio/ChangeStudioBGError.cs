namespace LoveDance.Client.Network.Studio
{
	/// <summary>
	/// Why the studio's backdrop could not be changed (GameMsg_S2C_ChangeCurtainFail); tip "Studio_ChangeCurtainFail_" + name.
	/// </summary>
	public enum ChangeStudioBGError
	{
		NotHost = 1,
		CurtainNotExist,
	}
}
