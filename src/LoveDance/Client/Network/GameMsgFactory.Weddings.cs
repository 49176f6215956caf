using LoveDance.Client.Network.Divorce;
using LoveDance.Client.Network.TimeEgg;
using LoveDance.Client.Network.Vehicle;

namespace LoveDance.Client.Network
{
	public static partial class GameMsgFactory
	{
		static partial void RegisterWeddings()
		{
			Register(GameMsgType.MSG_S2C_ReciveDivorceAction, GameMsg_S2C_ReciveDivorceAction.CreateMsg);
			Register(GameMsgType.MSG_S2C_QueryTimeEggReward, GameMsg_S2C_QueryTimeEggReward.CreateMsg);
			Register(GameMsgType.MSG_S2C_SyncRoleTimeEggInfo, GameMsg_S2C_SyncRoleTimeEggInfo.CreateMsg);
			Register(GameMsgType.MSG_S2C_SyncPlayerVehicleState, GameMsg_S2C_SyncPlayerVehicleState.CreateMsg);
		}
	}
}
