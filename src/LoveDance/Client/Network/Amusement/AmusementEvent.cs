namespace LoveDance.Client.Network.Amusement
{
	/// <summary>
	/// The scene events of the amusement park (AmusementEventParam.EventID).
	/// </summary>
	public enum AmusementEvent : byte
	{
		MerryGoRound = 1,
		ExtraExp = 2,
		PushSwing = 3,
		UnderseaBoat = 4,
	}

	/// <summary>
	/// Events of the room that concern its controls rather than the scene (GameMsg_S2C_AmusementEventNotic).
	/// </summary>
	public enum Amusement_Event : byte
	{
		OnTimeEggChange = 5,
	}
}
