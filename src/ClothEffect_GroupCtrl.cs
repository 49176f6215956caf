/*
 * Collects the effect id of each equipped cloth slot and lets ClothEffectData group the ids into
 * suits. It then writes one label per suit with its effect count and hides the unused labels.
 */
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Network.Item;
using UnityEngine;

/// <summary>
/// The item bag's panel of the suits the worn cloth effects belong to: one line per suit, its name
/// and how many of its effects are worn.
/// </summary>
public class ClothEffect_GroupCtrl : MonoBehaviour
{
    [SerializeField]
    private UILabel[] m_GroupLabels = new UILabel[0];

    public void Show()
    {
        gameObject.SetActive(true);
        List<uint> listEffectId = new List<uint>();
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleItem != null)
        {
            // Walks every cloth type from Hair up to, but not including, Max, which relies on the
            // enum's values lying in that range.
            for (ItemCloth_Type i = ItemCloth_Type.ItemCloth_Type_Hair; i < ItemCloth_Type.ItemCloth_Type_Max; ++i)
            {
                CEquipItem equip = player.RoleItem.GetCurrentEquip(i);
                // Only nonzero effect ids are collected.
                if (equip != null && equip.m_EffectId != 0)
                {
                    listEffectId.Add(equip.m_EffectId);
                }
            }
        }
        List<ClothEffect_GroupUIInfo> groups = ClothEffectData.ParseClothEffectInfo(listEffectId);
        for (int i = 0; i < m_GroupLabels.Length; ++i)
        {
            // Labels beyond the number of suits are hidden.
            bool show = i < groups.Count;
            m_GroupLabels[i].gameObject.SetActive(show);
            if (show)
            {
                // A suit with 3 worn effects shows its name followed by " x3".
                m_GroupLabels[i].text = groups[i].m_SuitInfo.m_strName + " x" + groups[i].m_ListEffect.Count;
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void OnClickClose()
    {
        Hide();
    }
}
