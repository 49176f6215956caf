/*
 * Adds the style component that matches a player style type to the player's object and hands it
 * back through style. A type not listed leaves style as it was passed in. Each call adds a new
 * component, so a second call for the same type adds a second one.
 */
using LoveDance.Client.Common;

public partial class PlayerBase
{
	partial void AddStyle(PlayerStyleType styleType, ref PlayerStyle style)
	{
		switch (styleType)
		{
			case PlayerStyleType.World:
				style = gameObject.AddComponent<PlayerWorldStyle>();
				break;
			case PlayerStyleType.Room:
				style = gameObject.AddComponent<PlayerRoomStyle>();
				break;
			case PlayerStyleType.Guide:
				style = gameObject.AddComponent<PlayerGuideStyle>();
				break;
			case PlayerStyleType.Stage:
				style = gameObject.AddComponent<PlayerStageStyle>();
				break;
			case PlayerStyleType.WeddingOut:
				style = gameObject.AddComponent<PlayerWeddingOutStyle>();
				break;
			case PlayerStyleType.Studio:
				style = gameObject.AddComponent<PlayerStudioStyle>();
				break;
			case PlayerStyleType.Amusement:
				style = gameObject.AddComponent<PlayerAmusementStyle>();
				break;
		}
	}
}
