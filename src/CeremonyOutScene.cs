/*
 * Places players in the area outside the ceremony and switches each one and its pet to the
 * CeremonyOut style. The main player and new arrivals use cached stand point 0. Other players use
 * stored role or ceremony coordinates, and each pet is set at a fixed offset. Awake must run
 * first, because it caches the stand points that the placement methods index.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network.DanceGroupCeremony;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Logic;

public class CeremonyOutScene : MonoBehaviour
{
    private CSceneCamera m_SceneCamera = null;
    private Transform[] m_TransPlayerPos = null;

    private void Awake()
    {
        if (CSceneBehaviour.Current != null)
        {
            m_SceneCamera = CSceneBehaviour.Current.CameraControl;

            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (m_SceneCamera != null && mainPlayer != null)
            {
                // SpringControl is used here with no null check of its own, so it must exist
                // whenever the camera does.
                m_SceneCamera.SpringControl.PlayerTran = mainPlayer.transform;
            }

            m_TransPlayerPos = CSceneBehaviour.Current.StandPlayerPosition[0].m_PlayerPosition;
        }
    }

    /// <summary>
    /// When bRefresh is true, the main player is skipped entirely, keeping its position, pet
    /// placement and style. Every other shown player is placed again from role attributes.
    /// </summary>
    public void PlayerEnterScene(bool bNewStyle, bool bRefresh)
    {
        List<PlayerBase> lisPlayers = DanceGroupCeremonyData.m_ListShowPlayers;
        for (int i = 0; i < lisPlayers.Count; ++i)
        {
            PlayerBase player = lisPlayers[i];
            if (player != null)
            {
                Vector3 pos = Vector3.zero;
                float orient = 0f;

                if (CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
                {
                    if (bRefresh)
                    {
                        continue;
                    }
                    player.transform.position = m_TransPlayerPos[0].position;
                    player.transform.rotation = m_TransPlayerPos[0].rotation;
                }
                else
                {
                    pos = player.RoleAttr.RolePosition;
                    // Lifted 0.01 on y; RoleOrient is applied as a yaw in degrees.
                    pos.y += 0.01f;
                    orient = player.RoleAttr.RoleOrient;
                    player.transform.position = pos;
                    player.transform.rotation = Quaternion.Euler(Vector3.up * orient);
                }

                Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
                if (pet != null)
                {
                    // Here the pet's transform is set directly, while NewPlayerEnter and
                    // OldPlayerEnter go through SetPetPosition.
                    pet.transform.position = player.transform.position + CommonDef.PET_POSITION_OFFSET;
                    pet.transform.rotation = player.transform.rotation;
                }

                if (bNewStyle)
                {
                    player.CurrentStyle = PlayerStyleType.CeremonyOut;
                    if (pet != null)
                    {
                        pet.CurrentStyle = PlayerStyleType.CeremonyOut;
                    }
                }
            }
        }
    }

    public void NewPlayerEnter(PlayerBase player)
    {
        if (player != null)
        {
            // Always uses stand point 0, whoever the player is.
            player.transform.position = m_TransPlayerPos[0].position;
            player.transform.rotation = m_TransPlayerPos[0].rotation;

            player.CurrentStyle = PlayerStyleType.CeremonyOut;

            Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
            if (pet != null)
            {
                pet.SetPetPosition(player.transform.position + CommonDef.PET_POSITION_OFFSET);
                pet.transform.rotation = player.transform.rotation;
                pet.CurrentStyle = PlayerStyleType.CeremonyOut;
            }
        }
    }

    /// <summary>
    /// Restores a player from the coordinates and yaw stored in the ceremony info. Nothing happens
    /// unless both arguments are non-null.
    /// </summary>
    public void OldPlayerEnter(PlayerBase player, CeremonyPlayerShowInfo playerInfo)
    {
        if (player != null && playerInfo != null)
        {
            player.transform.position = new Vector3(playerInfo.m_fPosX, playerInfo.m_fPosY, playerInfo.m_fPosZ);
            player.transform.rotation = Quaternion.Euler(Vector3.up * playerInfo.m_fOrient);
            player.CurrentStyle = PlayerStyleType.CeremonyOut;

            Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
            if (pet != null)
            {
                pet.SetPetPosition(player.transform.position + CommonDef.PET_POSITION_OFFSET);
                pet.transform.rotation = player.transform.rotation;
                pet.CurrentStyle = PlayerStyleType.CeremonyOut;
            }
        }
    }
}
