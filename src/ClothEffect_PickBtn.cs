/*
 * Shows one pick-button slot for a cloth-effect item. InitIcon starts an asynchronous icon load,
 * releases the previous item's icon, stores the new item, and then refreshes the name, the tip and
 * the effect badge. LoadIconFinish is the loader callback and falls back to the default texture
 * when the loader returns none. DestroyItem restores the default icon and releases the held one.
 * The stored item decides which icon name gets released.
 */
using UnityEngine;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Loader;
using LoveDance.Client.Common;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Data.ClothEffect;

[System.Serializable]
class ClothEffect_PickBtn
{
    [SerializeField]
    private UITexture m_SpriteIcon;
    [SerializeField]
    private Texture2D m_IconDefaultTexture;
    [SerializeField]
    private UILabel m_LabelName;
    [SerializeField]
    private GameObject m_Tips;

    [SerializeField]
    private GameObject m_EffectGo;
    [SerializeField]
    private UISprite m_SpriteLevel;
    [SerializeField]
    private UISprite m_SpriteClothColor;

    /// <summary>
    /// Item currently shown. Its icon name is the one released when the slot is replaced or
    /// destroyed.
    /// </summary>
    private CItemInfo m_ItemInfo;

    /// <summary>
    /// The loader calls this back with the icon name. The same method is also passed to
    /// ReleaseTexture.
    /// </summary>
    private void LoadIconFinish(string strName)
    {
        Texture textrue = IconLoader.GetTexture(strName);
        if (textrue != null)
        {
            m_SpriteIcon.mainTexture = textrue;
        }
        else
        {
            SetToDefaultItem();
            Debug.Log("ClothEffect_PickBtn Atlas: " + strName + " not exist");
        }
    }

    public void InitIcon(CItemInfo itemInfo)
    {
        if (null != m_SpriteIcon && null != itemInfo)
        {
            IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadIconFinish);
        }
        else
        {
            SetToDefaultItem();
        }
        // This runs before m_ItemInfo is overwritten because it needs the previous item's icon
        // name. A null itemInfo still releases the old icon.
        if (m_ItemInfo != null)
        {
            IconLoader.ReleaseTexture(m_ItemInfo.m_strIcon, LoadIconFinish);
        }

        m_ItemInfo = itemInfo;
        Init(m_ItemInfo);

        InitEffectLevel(m_ItemInfo);
    }

    public void DestroyItem()
    {
        if (m_ItemInfo != null)
        {
            SetToDefaultItem();

            IconLoader.ReleaseTexture(m_ItemInfo.m_strIcon, LoadIconFinish);
        }

        m_ItemInfo = null;
    }

    private void SetToDefaultItem()
    {
        if (m_SpriteIcon != null)
        {
            m_SpriteIcon.mainTexture = m_IconDefaultTexture;
            m_SpriteIcon.transform.localScale = CommonFunc.GetTextureScale(m_IconDefaultTexture);
        }
    }

    private void Init(CItemInfo itemInfo)
    {
        if (m_Tips != null)
        {
            // Tips show only for an empty slot, and the icon shows only for a filled one.
            m_Tips.SetActive(itemInfo == null);
        }

        if (m_SpriteIcon != null)
        {
            m_SpriteIcon.gameObject.SetActive(itemInfo != null);
        }

        if (m_LabelName != null)
        {
            string name = string.Empty;
            if (itemInfo != null)
            {
                name = itemInfo.m_strName;
            }
            m_LabelName.text = name;
        }
    }

    private void InitEffectLevel(CItemInfo itemInfo)
    {
        if (m_EffectGo != null&&m_SpriteLevel!=null)
        {
            ushort level = 0;
            string clothColorStr = string.Empty;
            bool isValid = false;
            if (itemInfo != null)
            {
                // Seal-expandable items take their level from static data keyed by m_nType.
                // Otherwise only cloth with a nonzero color is valid, and level stays 0.
                if (itemInfo.IsEffectSealExpandable())
                {
                    ClothEffectSealInfo clothEffectSealInfo = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(itemInfo.m_nType);
                    if (clothEffectSealInfo != null)
                    {
                        level = clothEffectSealInfo.Level;
                        isValid = true;
                    }
                }
                else if (itemInfo.IsCloth() && itemInfo.m_ClothColor > 0)
                {
                    isValid = true;
                    clothColorStr = ClothEffectData.GetClothColorSpriteName((ClothEffectSevenColorType)itemInfo.m_ClothColor);
                }
            }

            if (m_EffectGo != null)
            {
                m_EffectGo.SetActive(isValid);
            }
            if (isValid)
            {
                if (m_SpriteLevel != null)
                {
                    // Level 0 hides the level sprite, which is always the case for color-only
                    // cloth.
                    m_SpriteLevel.gameObject.SetActive(level != 0);
                    if (level != 0)
                    {
                        // For example, level 3 gives the sprite name fys_3.
                        string spriteName = "fys_" + level;
                        m_SpriteLevel.spriteName = spriteName;
                        m_SpriteLevel.transform.localScale = GlobalFunc.SpriteScale(m_SpriteLevel.atlas, spriteName);
                    }
                }

                if (m_SpriteClothColor != null)
                {
                    // In the seal case clothColorStr is still empty here.
                    m_SpriteClothColor.spriteName = clothColorStr;
                    m_SpriteClothColor.transform.localScale = GlobalFunc.SpriteScale(m_SpriteClothColor.atlas, clothColorStr);
                }
            }
        }
    }
}
