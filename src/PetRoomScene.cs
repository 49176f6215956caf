/*
 * Sets vsync to the idle value when the pet room scene wakes, and switches the main player to the
 * world style when entering with the new-style flag set.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Data.Pet;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Pet;
using UnityEngine;

public class PetRoomScene : MonoBehaviour
{	
	private void Awake()
	{
		GameSetting.gameSetting.VSyncCount = CommonDef.GAMESETTING_IDLE_VSYNC;
	}
	
	private void PlayerEnterScene(bool bNewStyle)
	{
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		if (bNewStyle && mainPlayer != null)
		{	
			mainPlayer.CurrentStyle = PlayerStyleType.World;
		}
	}
}
