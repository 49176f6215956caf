using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using UnityEngine;

/// <summary>
/// The players of the novice teaching scene: the teacher made from nothing, and the copies of
/// the teacher and of the main player standing on the scene's stands, which try clothes on.
/// </summary>
public static class NoviceTeachData
{
    private static List<PlayerBase> s_StandPlayers = new List<PlayerBase>();
    private static PlayerBase s_MainStandPlayer = null;

    public static NovicePlayer CreateTeacher()
    {
        BriefAttr attr = new BriefAttr();
        attr.m_strRoleName = SystemTips.GetTipsContent("Guide_NpcName");
        attr.m_bIsBoy = false;
        return new NovicePlayer(PlayerManager.CreateLogic(attr, true, null, null));
    }

    /// <summary>
    /// A copy of the player stands on the stand object, built as physics type says; the main
    /// player's copy is the one that tries clothes on.
    /// </summary>
    public static IEnumerator ReplacePlayer(PlayerBase srcPlayer, GameObject stand, PhysicsType physicsType)
    {
        PlayerBase player = PlayerManager.CopyLogic(srcPlayer, stand);
        if (player == null)
        {
            yield break;
        }
        IEnumerator itor = player.CreatePhysics(true, physicsType);
        while (itor.MoveNext())
        {
            yield return null;
        }
        s_StandPlayers.Add(player);
        if (physicsType == PhysicsType.Player)
        {
            s_MainStandPlayer = player;
        }
    }

    public static IEnumerator DestroyPlayer(NovicePlayer novicePlayer)
    {
        if (novicePlayer != null && novicePlayer.m_Player != null)
        {
            IEnumerator itor = novicePlayer.m_Player.DestroyPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            novicePlayer.m_Player = null;
        }
    }

    /// <summary>
    /// The main player's copy puts the clothes on, one slot after another; what is not a cloth
    /// is passed over.
    /// </summary>
    public static IEnumerator TryCloth(List<uint> itemIDs)
    {
        if (s_MainStandPlayer == null)
        {
            yield break;
        }
        for (int i = 0; i < itemIDs.Count; i++)
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID(itemIDs[i]);
            if (itemInfo != null && itemInfo.IsCloth())
            {
                IEnumerator itor = s_MainStandPlayer.LoadBodyPartAsync(itemInfo.m_nType, (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_strAtlas + ".clh", null, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    public static void DestroyData()
    {
        for (int i = 0; i < s_StandPlayers.Count; i++)
        {
            if (s_StandPlayers[i] != null)
            {
                s_StandPlayers[i].DestroyPlayerImmediate();
            }
        }
        s_StandPlayers.Clear();
        s_MainStandPlayer = null;
    }
}
