namespace LoveDance.Client.Common
{
	/// <summary>
	/// A chat channel as the chat messages carry it (a byte); the channels a player sends on are 1 to 7.
	/// None is no channel (on the chat screen: every channel); All tags a received whisper.
	/// </summary>
	public enum ChatChannel
	{
		None = 0,
		Current = 1,
		World = 2,
		Global = 3,
		Private = 4,
		DanceGroup = 5,
		System = 6,
		UserPrivate = 7,
		All = 8,
	}
}
