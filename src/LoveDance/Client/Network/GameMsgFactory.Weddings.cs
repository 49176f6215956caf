/*
 * Registers server-to-client messages for weddings, divorce and studios, pairing each GameMsgType
 * with the CreateMsg method of its class. It also covers role name and constellation changes,
 * encounter rewards, time eggs and vehicle state. The using directives bring in one namespace per
 * feature, so each class is named without a path.
 */
using LoveDance.Client.Network.Constellation;
using LoveDance.Client.Network.Divorce;
using LoveDance.Client.Network.Encounter;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Network.Studio;
using LoveDance.Client.Network.TimeEgg;
using LoveDance.Client.Network.Vehicle;
using LoveDance.Client.Network.Wedding;

namespace LoveDance.Client.Network
{
	public static partial class GameMsgFactory
	{
		/// <summary>
		/// This runs only where the other part of GameMsgFactory calls RegisterWeddings, because it
		/// is a static partial void.
		/// </summary>
		static partial void RegisterWeddings()
		{
			// The reply MSG_S2C_ChangePlayerNameResult is decoded by GameMsg_S2C_ChangeRoleName,
			// whose name differs from the message's.
			Register(GameMsgType.MSG_S2C_ChangePlayerNameResult, GameMsg_S2C_ChangeRoleName.CreateMsg);
			Register(GameMsgType.MSG_S2C_ChangeConstellationRes, GameMsg_S2C_ChangeConstellationRes.CreateMsg);
			Register(GameMsgType.MSG_S2C_CreateStudioFail, GameMsg_S2C_CreateStudioFail.CreateMsg);
			Register(GameMsgType.MSG_S2C_TryEnterMyStudioFail, GameMsg_S2C_TryEnterMyStudioFail.CreateMsg);
			Register(GameMsgType.MSG_S2C_NotifyStudioSoonClose, GameMsg_S2C_NotifyStudioSoonClose.CreateMsg);
			Register(GameMsgType.MSG_S2C_QuitStudioPlayer, GameMsg_S2C_QuitStudioPlayer.CreateMsg);
			Register(GameMsgType.MSG_S2C_QuitWeddingPlayer, GameMsg_S2C_QuitWeddingPlayer.CreateMsg);
			Register(GameMsgType.MSG_S2C_BlessingError, GameMsg_S2C_BlessingError.CreateMsg);
			Register(GameMsgType.MSG_S2C_GetEncounterReward, GameMsg_S2C_GetEncounterReward.CreateMsg);
			Register(GameMsgType.MSG_S2C_EnterWeddingPlayer, GameMsg_S2C_EnterWeddingPlayer.CreateMsg);
			Register(GameMsgType.MSG_S2C_EnterWeddingRoomFail, GameMsg_S2C_EnterWeddingRoomFail.CreateMsg);
			Register(GameMsgType.MSG_S2C_EnterDivorceAnimationSuc, GameMsg_S2C_EnterDivorceAnimationSuc.CreateMsg);
			Register(GameMsgType.MSG_S2C_ReciveDivorceAction, GameMsg_S2C_ReciveDivorceAction.CreateMsg);
			Register(GameMsgType.MSG_S2C_QueryTimeEggReward, GameMsg_S2C_QueryTimeEggReward.CreateMsg);
			Register(GameMsgType.MSG_S2C_SyncRoleTimeEggInfo, GameMsg_S2C_SyncRoleTimeEggInfo.CreateMsg);
			Register(GameMsgType.MSG_S2C_SyncPlayerVehicleState, GameMsg_S2C_SyncPlayerVehicleState.CreateMsg);
		}
	}
}
