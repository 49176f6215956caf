/*
 * Fills RoomData's pet hooks. When a room player arrives, its pet logic is made and its physics is
 * queued with the player's. When the player leaves, its pets are destroyed. UpdatePlayerPet moves
 * an equipped pet to its owner.
 */
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Network.Room;

/// <summary>
/// The pets the room's players carry: made with them, built beside them, gone when they go.
/// </summary>
public static partial class RoomData
{
    static partial void CreatePlayerPet(RoomMsgPlayer msgPlayer)
    {
        // The main player's pet already exists, so only its layer is set. Other players get a pet
        // only when the message carries one.
        if (CommonLogicData.IsMainPlayer(msgPlayer.m_nRoleID))
        {
            PetData.RefashPlayerEquipedPetLayer(msgPlayer.m_nRoleID, GameLayer.Player);
        }
        else if (msgPlayer.m_PlayerPet != null)
        {
            PetData.CreatePlayerPetLogic(msgPlayer.m_PlayerPet, msgPlayer.m_nRoleID, msgPlayer.m_strRoleName);
        }
    }

    static partial void CreatePetPhysics(uint roleID, List<IEnumerator> createList)
    {
        // The coroutine is only added to the caller's list; it runs when the caller runs that
        // list.
        createList.Add(PetData.CreatePlayerPetPhysics(roleID, GameLayer.Player));
    }

    static partial void DestroyPlayerPet(uint roleID)
    {
        // Runs on MainCoroutine because a static class cannot start coroutines itself.
        MainCoroutine.mainCoroutine.StartCoroutine(PetData.DestoryPlayerPets(roleID));
    }

    public static void UpdatePlayerPet(uint roleID, PlayerStyleType styleType)
    {
        Pet pet = PetData.GetPlayerEquipedPet(roleID);
        if (pet == null)
        {
            return;
        }
        PetData.RefashPlayerEquipedPetLayer(roleID, GameLayer.Player);
        PlayerBase player = GetRoomPlayerByID(roleID);
        if (player != null)
        {
            pet.SetPetPosition(player.transform.position + CommonDef.PET_POSITION_OFFSET);
            pet.transform.rotation = player.transform.rotation;
            pet.CurrentStyle = styleType;
        }
    }
}
