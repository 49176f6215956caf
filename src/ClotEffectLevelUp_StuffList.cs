/*
 * Shows the cost of a cloth effect level-up. InitItemList writes one label per cost item and hides
 * the unused labels. InitIcon swaps the cloth texture through IconLoader. m_strIcon holds the
 * current icon name: it is released before a new load, and the load callback applies a texture
 * only while its name still matches, so a late callback for an earlier icon is dropped.
 */
using System.Collections.Generic;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using UnityEngine;

/// <summary>
/// The level-up panel's cloth icon and the items the level-up costs, each as "name owned/needed".
/// </summary>
public class ClotEffectLevelUp_StuffList : MonoBehaviour
{
    [SerializeField]
    private UITexture m_ClothIcon;
    [SerializeField]
    private UILabel[] m_StuffLabels = new UILabel[0];

    private string m_strIcon = string.Empty;

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void InitItemList(List<RewardItemElem> listCostItem)
    {
        gameObject.SetActive(true);
        PlayerBase player = CommonLogicData.MainPlayer;
        for (int i = 0; i < m_StuffLabels.Length; ++i)
        {
            // Labels beyond the cost list are hidden, and cost items beyond the label count are
            // not shown.
            bool show = i < listCostItem.Count;
            m_StuffLabels[i].gameObject.SetActive(show);
            if (show)
            {
                CItemInfo info = ItemDataMgr.GetByID(listCostItem[i].m_nItemID);
                // Owned is 0 when there is no player or no bag.
                uint owned = player != null && player.RoleItem != null ? player.RoleItem.GetAllItemTotalCount(listCostItem[i].m_nItemID) : 0;
                // An item named "Silk" with 2 owned and 5 needed shows "Silk 2/5". An item with no
                // info shows its id instead of a name.
                m_StuffLabels[i].text = (info != null ? info.m_strName : listCostItem[i].m_nItemID.ToString()) + " " + owned + "/" + listCostItem[i].m_nCount;
            }
        }
    }

    public void InitIcon(CItemBase itemBase)
    {
        // The previous icon is released and the texture cleared first, so a null or iconless item
        // leaves the icon blank.
        if (!string.IsNullOrEmpty(m_strIcon))
        {
            IconLoader.ReleaseTexture(m_strIcon, OnIconLoaded);
            m_ClothIcon.mainTexture = null;
        }
        m_strIcon = itemBase != null && itemBase.ItemInfo != null ? itemBase.ItemInfo.m_strIcon : string.Empty;
        if (!string.IsNullOrEmpty(m_strIcon))
        {
            IconLoader.LoadTextureAsync(m_strIcon, OnIconLoaded);
        }
    }

    private void OnIconLoaded(string textureName)
    {
        // Callbacks for a name that is no longer current are ignored.
        if (textureName == m_strIcon)
        {
            m_ClothIcon.mainTexture = IconLoader.GetTexture(textureName);
        }
    }
}
