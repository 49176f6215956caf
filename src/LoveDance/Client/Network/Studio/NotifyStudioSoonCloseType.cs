namespace LoveDance.Client.Network.Studio
{
	/// <summary>
	/// Why the server tells the studio it closes (GameMsg_S2C_NotifyStudioSoonClose): a day is left,
	/// or its time has run out.
	/// </summary>
	public enum NotifyStudioSoonCloseType : byte
	{
		OneDayBeforeClose = 1,
		HaveClosed = 2,
	}
}
