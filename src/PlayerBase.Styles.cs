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
		}
	}
}
