namespace LoveDance.Client.Common
{
	/// <summary>
	/// Layers whose colliders take touches in the scene (after the GameLayer ones): the characters
	/// that may be dragged.
	/// </summary>
	public enum MouseEventLayer
	{
		Unity_Character = 18,
	}
}
