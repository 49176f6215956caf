using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Item;

/// <summary>
/// The outfit tried on in the item bag, slot by slot, shown on the role until it is saved or
/// reverted to what the role wears.
/// </summary>
public class ItemBagFitting
{
    private PlayerBase m_Player = null;
    private ItemBagControl m_Control = null;
    private Dictionary<ItemCloth_Type, CEquipItem> m_FittingCloths = new Dictionary<ItemCloth_Type, CEquipItem>();

    /// <summary>
    /// Every slot, null where nothing is tried on.
    /// </summary>
    public Dictionary<ItemCloth_Type, CEquipItem> FittingCloths
    {
        get { return m_FittingCloths; }
    }

    public bool IsValid()
    {
        return m_Player != null;
    }

    /// <summary>
    /// Starts from what the role wears.
    /// </summary>
    public void PrepareFitting(PlayerBase player, ItemBagControl control)
    {
        m_Player = player;
        m_Control = control;
        ResetToCurrent();
    }

    private void ResetToCurrent()
    {
        for (ItemCloth_Type clothType = ItemCloth_Type.ItemCloth_Type_Hair; clothType < ItemCloth_Type.ItemCloth_Type_Max; ++clothType)
        {
            m_FittingCloths[clothType] = m_Player.RoleItem.GetCurrentEquip(clothType);
        }
    }

    public bool IsOnCloth(CEquipItem equip)
    {
        CEquipItem fitting;
        return equip != null && m_FittingCloths.TryGetValue((ItemCloth_Type)equip.GetClothPos(), out fitting) && fitting == equip;
    }

    /// <summary>
    /// Puts the cloth on its slot; a suit takes off the top and trousers, and these the suit.
    /// </summary>
    public IEnumerator TryOnCloth(CEquipItem equip)
    {
        ItemCloth_Type clothType = (ItemCloth_Type)equip.GetClothPos();
        List<ItemCloth_Type> excludes = equip.ItemInfo.ExcludeItems;
        for (int i = 0; i < excludes.Count; ++i)
        {
            m_FittingCloths[excludes[i]] = null;
        }
        m_FittingCloths[clothType] = equip;
        IEnumerator itor = m_Player.LoadBodyPartAsync(equip.ItemInfo.m_nType, clothType, equip.ItemInfo.m_strAtlas + ".clh", excludes, true);
        while (itor.MoveNext())
        {
            yield return null;
        }
        m_Control.ClothTryOn(equip);
    }

    /// <summary>
    /// Takes the cloth off; a slot that can't stay bare gets the role's default cloth back.
    /// </summary>
    public IEnumerator TryOffCloth(CEquipItem equip)
    {
        ItemCloth_Type clothType = (ItemCloth_Type)equip.GetClothPos();
        if (!CommonFunc.InUnequipType(clothType))
        {
            CEquipItem defaultEquip = m_Player.RoleItem.GetDefaultEquip(clothType);
            if (defaultEquip == null || defaultEquip == equip)
            {
                yield break;
            }
        }
        IEnumerator itor = ForceTryOffCloth(equip);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public IEnumerator ForceTryOffCloth(CEquipItem equip)
    {
        ItemCloth_Type clothType = (ItemCloth_Type)equip.GetClothPos();
        m_FittingCloths[clothType] = null;
        IEnumerator itor = m_Player.UnloadBodyPartAsync(clothType, true, true);
        while (itor.MoveNext())
        {
            yield return null;
        }
        m_Control.ClothTryOff(equip);
    }

    /// <summary>
    /// After the server changed a slot of the column, a tried-on cloth that lay there is replaced by
    /// what lies there now (or nothing).
    /// </summary>
    public void RefreshCloth(Item_Column column, ushort index)
    {
        if (!IsValid())
        {
            return;
        }
        CEquipItem now = m_Player.RoleItem.GetItemByPos(column, index) as CEquipItem;
        List<ItemCloth_Type> slots = new List<ItemCloth_Type>(m_FittingCloths.Keys);
        for (int i = 0; i < slots.Count; ++i)
        {
            CEquipItem fitting = m_FittingCloths[slots[i]];
            if (fitting != null && fitting.m_nColumn == (ushort)column && fitting.m_nIndex == index && fitting != now)
            {
                m_FittingCloths[slots[i]] = now != null && now.IsValid() ? now : null;
            }
        }
    }

    /// <summary>
    /// After the worn outfit changed (a cloth group was chosen), the fitting starts again from it.
    /// </summary>
    public IEnumerator RefreshCloth()
    {
        return RevertFitting(true);
    }

    /// <summary>
    /// Back to what the role wears, on the body too.
    /// </summary>
    public IEnumerator RevertFitting(bool bRefreshLayer)
    {
        if (!IsValid())
        {
            yield break;
        }
        ResetToCurrent();
        IEnumerator itor = m_Player.RevertBodyAsync(bRefreshLayer);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }
}
