namespace LoveDance.Client.Common
{
	/// <summary>
	/// Who a role of a room is: a player, or one the server plays (an NPC, an AI, a robot player).
	/// </summary>
	public enum PlayerType : byte
	{
		PT_Player = 0,
		PT_NPC,
		PT_AI,
		PT_RobotPlayer,
	}
}
