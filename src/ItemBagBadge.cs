using LoveDance.Client.Loader;
using LoveDance.Client.Network.Item;
using UnityEngine;

/// <summary>
/// A badge slot of the item bag (or the wedding ring slot): open or locked, and the badge in it
/// with its icon.
/// </summary>
public class ItemBagBadge : MonoBehaviour
{
    [SerializeField]
    private UITexture m_Icon;
    [SerializeField]
    private GameObject m_Lock;

    private bool m_bOpen = false;
    private ushort m_nBadgePos = 0;
    private CEquipItem m_BadgeItem = null;
    private string m_strIcon = string.Empty;

    public bool IsOpen
    {
        get { return m_bOpen; }
    }

    public ushort BadgePos
    {
        get { return m_nBadgePos; }
    }

    /// <summary>
    /// The badge in the slot; null when empty.
    /// </summary>
    public CEquipItem BadgeItem
    {
        get { return m_BadgeItem; }
    }

    public void SetAsOpen(bool bOpen, ushort pos)
    {
        m_bOpen = bOpen;
        m_nBadgePos = pos;
        m_Lock.SetActive(!bOpen);
        if (!bOpen)
        {
            InitBadge(null);
        }
    }

    public void InitBadge(CEquipItem badge)
    {
        ReleaseTexture();
        m_BadgeItem = badge != null && badge.IsValid() ? badge : null;
        if (m_BadgeItem != null)
        {
            m_strIcon = m_BadgeItem.ItemInfo.m_strIcon;
            IconLoader.LoadTextureAsync(m_strIcon, OnIconLoaded);
        }
    }

    private void OnIconLoaded(string textureName)
    {
        if (textureName == m_strIcon)
        {
            m_Icon.mainTexture = IconLoader.GetTexture(textureName);
        }
    }

    public void ReleaseTexture()
    {
        if (!string.IsNullOrEmpty(m_strIcon))
        {
            IconLoader.ReleaseTexture(m_strIcon, OnIconLoaded);
            m_strIcon = string.Empty;
            m_Icon.mainTexture = null;
        }
    }
}
