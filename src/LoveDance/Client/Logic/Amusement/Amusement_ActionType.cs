namespace LoveDance.Client.Logic.Amusement
{
	/// <summary>
	/// The actions of the amusement room (AmusementActionParam.ActionType, GameMsg_S2C_DoAmusementActionSuc).
	/// </summary>
	public enum Amusement_ActionType : byte
	{
		Action_UseItem = 1,
		Action_StopUseItem = 2,
		Action_SendInvit = 3,
		Action_Response = 4,
		Action_DoPose = 6,
		Action_StopPose = 7,
		Action_TimeEgg = 8,
		Action_CommitTimeEgg = 9,
		Action_CreateTimeEggEnd = 10,
		Action_OpenTimeEgg = 11,
	}
}
