namespace LoveDance.Client.Common
{
	/// <summary>
	/// The animation layers of a role: moving and standing below, greetings and other interactions
	/// above them.
	/// </summary>
	public enum AniLayer
	{
		LAYER_MOVE = 1,
		LAYER_INTERACT = 3,
	}
}
