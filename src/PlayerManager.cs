/*
 * Builds NewPlayer components and fills in their attribute, item and gene data.
 * CreateMainPlayerLogic reads the "Attribute", "Item" and "Gene" buffers of a create-role message
 * and registers the result in CommonLogicData as the main player. CreateLogic builds other players
 * from a brief attribute record plus optional item and gene buffers. The two copy methods assign
 * the source player's RoleAttr, RoleItem and RoleGene objects to a new component instead of
 * reading them from buffers.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Login;
using LoveDance.Client.Network.SystemSetting;
using UnityEngine;

public class PlayerManager
{
    public static PlayerBase CreateMainPlayerLogic(GameMsg_S2C_CreateRoleSuc createMsg)
    {
        GameObject gameObject = new GameObject("MainPlayer");
        // Keeps the main player's object alive across scene loads.
        Object.DontDestroyOnLoad(gameObject);
        NewPlayer newPlayer = gameObject.AddComponent<NewPlayer>();
        if (newPlayer != null)
        {
            CommonLogicData.MainPlayer = newPlayer;
            newPlayer.RoleAttr = new PlayerAttr();
            newPlayer.RoleAttr.SerializeAttr(createMsg.GetPacketBuffer("Attribute"));
            // Set only after the attributes are read, because RoleID comes from them.
            CommonLogicData.MainPlayerID = newPlayer.RoleAttr.RoleID;
            MainPlayerItem mainPlayerItem = new MainPlayerItem();
            // The item list is sized from BadgeGridNum, so attributes must be read before items,
            // and InitItemList must run before SerializeItem.
            mainPlayerItem.InitItemList(newPlayer.RoleAttr.BadgeGridNum);
            mainPlayerItem.SerializeItem(createMsg.GetPacketBuffer("Item"));
            newPlayer.RoleItem = mainPlayerItem;
            PlayerGene playerGene = new PlayerGene();
            playerGene.SerializeGene(createMsg.GetPacketBuffer("Gene"));
            newPlayer.RoleGene = playerGene;
            // Uses the move type from system settings rather than a value sent by the server.
            newPlayer.PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;
            newPlayer.SetRoleAttrVIPInfo(VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);
        }
        else
        {
            Debug.LogError("PlayerManager CreateMainPlayerLogic ,newPlayer can not be null.");
        }
        return newPlayer;
    }

    public static PlayerBase CreateLogic(BriefAttr briefAttr, bool bVisible = true, NetReadBuffer itemBuf = null, NetReadBuffer geneBuf = null)
    {
        // This overload always keeps the object across scene loads.
        return PlayerManager.CreateLogic(briefAttr, bVisible, itemBuf, geneBuf, true);
    }

    public static PlayerBase CreateLogic(BriefAttr briefAttr, bool bVisible, NetReadBuffer itemBuf, NetReadBuffer geneBuf, bool dontDestroyOnLoad)
    {
        // The GameObject is named after the role.
        GameObject gameObject = new GameObject(briefAttr.m_strRoleName);
        if (dontDestroyOnLoad)
        {
            Object.DontDestroyOnLoad(gameObject);
        }
        NewPlayer newPlayer = gameObject.AddComponent<NewPlayer>();
        if (newPlayer != null)
        {
            newPlayer.IsToShow = bVisible;
            newPlayer.PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;
            newPlayer.RoleAttr = new PlayerAttr();
            newPlayer.RoleAttr.Serialize(briefAttr);
            // Both buffers are optional. When a buffer is null, RoleItem or RoleGene is left
            // unassigned.
            if (itemBuf != null)
            {
                OtherPlayerItem otherPlayerItem = new OtherPlayerItem();
                otherPlayerItem.InitItemList(newPlayer.RoleAttr.BadgeGridNum);
                otherPlayerItem.SerializeItem(itemBuf);
                newPlayer.RoleItem = otherPlayerItem;
            }
            if (geneBuf != null)
            {
                PlayerGene playerGene = new PlayerGene();
                playerGene.SerializeGene(geneBuf);
                newPlayer.RoleGene = playerGene;
            }
        }
        else
        {
            Debug.LogError("PlayerManager CreateLogic ,newPlayer can not be null.");
        }
        return newPlayer;
    }

    public static PlayerBase CopyLogic(PlayerBase srcPlayer, GameObject targetGO)
    {
        // Attaches to an existing object and takes the body and bone from it. With a null source,
        // only the body and bone are set.
        NewPlayer newPlayer = targetGO.AddComponent<NewPlayer>();
        newPlayer.RoleBody = targetGO;
        newPlayer.RoleBone = targetGO.GetComponentInChildren<PlayerBone>();
        if (srcPlayer != null)
        {
            newPlayer.IsToShow = srcPlayer.IsToShow;
            newPlayer.RoleAttr = srcPlayer.RoleAttr;
            newPlayer.RoleItem = srcPlayer.RoleItem;
            newPlayer.RoleGene = srcPlayer.RoleGene;
        }
        return newPlayer;
    }

    public static PlayerBase CopyLogicDress(PlayerBase srcPlayer, bool includeEquip)
    {
        // Creates an unnamed object that is not kept across scene loads. With includeEquip false,
        // only the attributes and move type are taken from the source.
        GameObject gameObject = new GameObject();
        NewPlayer newPlayer = gameObject.AddComponent<NewPlayer>();
        newPlayer.IsToShow = true;
        if (srcPlayer != null)
        {
            newPlayer.RoleAttr = srcPlayer.RoleAttr;
            if (includeEquip)
            {
                newPlayer.RoleItem = srcPlayer.RoleItem;
                newPlayer.RoleGene = srcPlayer.RoleGene;
            }
        }
        if (srcPlayer != null)
        {
            newPlayer.PlayerMoveType = srcPlayer.PlayerMoveType;
        }
        return newPlayer;
    }
}
