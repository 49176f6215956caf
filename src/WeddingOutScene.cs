/*
 * Places players in the open wedding area and keeps the camera following the main player. Awake
 * points the current scene camera's spring control at the main player. PlayerEnterScene puts the
 * main player at the origin facing 180 degrees and everyone else at their stored position and
 * facing, moving each equipped pet along with them. NewPlayerEnter does the same for a late
 * arrival but always uses the origin.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Network.Wedding;
using LoveDance.Client.Logic;
using LoveDance.Client.Common;

public class WeddingOutScene : MonoBehaviour
{
    CSceneCamera m_SceneCamera;

    void Awake()
    {
        if(CSceneBehaviour.Current != null)
        {
            m_SceneCamera = CSceneBehaviour.Current.CameraControl;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (m_SceneCamera != null && mainPlayer != null)
            {
                m_SceneCamera.SpringControl.PlayerTran = mainPlayer.transform;
            }
        }
    }
	
    public void PlayerEnterScene(bool bNewStyle)
    {
        List<PlayerBase> playerList = MyWeddingRoomData.m_WeddingPlayer;
        foreach (PlayerBase playerInfo in playerList)
        {
            Transform playerTran = playerInfo.transform;

            Vector3 pos;
            float orient;
            if (CommonLogicData.IsMainPlayer(playerInfo.RoleAttr.RoleID))
            {
                // The main player ignores any stored position; the 0.01 lift is also added to the
                // stored positions of the others.
                pos = new Vector3(0, 0.01f, 0);
                orient = 180;
            }
            else
            {
                pos = playerInfo.RoleAttr.RolePosition;
                pos.y += 0.01f;
                orient = playerInfo.RoleAttr.RoleOrient;
            }

            playerTran.position = pos;
            playerTran.rotation = Quaternion.Euler(Vector3.up*orient);

            Pet pet = PetData.GetPlayerEquipedPet(playerInfo.RoleAttr.RoleID);
            if (pet != null)
            {
				// Pets sit at the player position plus the shared offset and copy the player's
				// rotation.
				pet.transform.position = playerTran.position + CommonDef.PET_POSITION_OFFSET;
                pet.transform.rotation = playerTran.rotation;
            }

            if (bNewStyle)
            {
                playerInfo.CurrentStyle = PlayerStyleType.WeddingOut;
				if (pet != null)
				{
					pet.CurrentStyle = PlayerStyleType.WeddingOut;
				}
            }
        }
    }

    public void NewPlayerEnter(WeddingRoomPlayer playerData,PlayerBase player)
    {
        // Unlike PlayerEnterScene, the style is set unconditionally and RolePosition is not used;
        // a null player or null data does nothing.
        if(player != null && playerData != null)
        {
            Transform playerTran = player.transform;

            Vector3 pos = new Vector3(0, 0.01f, 0);
            float orient = 180;

            playerTran.position = pos;
            playerTran.rotation = Quaternion.Euler(Vector3.up * orient);

            player.CurrentStyle = PlayerStyleType.WeddingOut;

            Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
            if (pet != null)
            {
                pet.transform.position = playerTran.position + CommonDef.PET_POSITION_OFFSET;
                pet.transform.rotation = playerTran.rotation;
                pet.CurrentStyle = PlayerStyleType.WeddingOut;
            }
        }
    }
}
