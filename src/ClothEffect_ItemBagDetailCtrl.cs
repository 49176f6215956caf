/*
 * Shows details for an equipped item that carries a cloth effect: its description, the effect's
 * name, the item icon, and the icon of the effect's related item shown as the seal icon. Show
 * fills the text and starts both icon loads, and the finish callbacks place each texture once it
 * is ready. Hide restores the default texture and releases the recorded icons, passing the same
 * callbacks used for loading.
 */
using UnityEngine;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Loader;
using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Data.StaticData;

public class ClothEffect_ItemBagDetailCtrl : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelDesc;
    [SerializeField]
    private UILabel m_LabelEffectName;
    [SerializeField]
    private UITexture m_SpriteIcon;
    [SerializeField]
    private UITexture m_SpriteSealIcon;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private Texture2D m_DefaultSprite;

    /// <summary>
    /// Icon names passed to the loader, kept so Hide can release them; null when no icon was
    /// loaded.
    /// </summary>
    private string m_ItemIcon;
    private string m_SealIcon;


    public void Show(CEquipItem equipItem)
    {
        gameObject.SetActive(true);
        m_LabelDesc.text = equipItem.m_ItemInfo.m_strIntro;
        m_DragPanel.ResetPosition();

        LoadIcon(equipItem);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        // Textures go back to the default before release, so the widgets stop showing the released
        // icons.
        m_SpriteIcon.mainTexture = m_DefaultSprite;
        m_SpriteSealIcon.mainTexture = m_DefaultSprite;

        if (m_ItemIcon != null)
        {
            IconLoader.ReleaseTexture(m_ItemIcon, LoadItemIconFinish);
        }

        if (m_SealIcon != null)
        {
            IconLoader.ReleaseTexture(m_SealIcon, LoadSealIconFinish);
        }

        m_ItemIcon = null;
        m_SealIcon = null;
    }

    /// <summary>
    /// Sets the texture and a scale derived from it. When the texture is missing, the current one
    /// stays and an error is logged.
    /// </summary>
    private void LoadItemIconFinish(string strIcon)
    {
        Texture iconTexture = IconLoader.GetTexture(strIcon);

        if (iconTexture != null)
        {
            m_SpriteIcon.mainTexture = iconTexture;
            Vector3 localScale = CommonFunc.GetTextureScale(iconTexture);
            m_SpriteIcon.transform.localScale = localScale;
        }
        else
        {
            Debug.LogError("ClothEffect_ItemBagDetailCtrl LoadItemIconFinish, there is no icon: " + strIcon);
        }
    }

    /// <summary>
    /// Same as LoadItemIconFinish, applied to the seal texture.
    /// </summary>
    private void LoadSealIconFinish(string strIcon)
    {
        Texture iconTexture = IconLoader.GetTexture(strIcon);

        if (iconTexture != null)
        {
            m_SpriteSealIcon.mainTexture = iconTexture;
            Vector3 localScale = CommonFunc.GetTextureScale(iconTexture);
            m_SpriteSealIcon.transform.localScale = localScale;
        }
        else
        {
            Debug.LogError("ClothEffect_ItemBagDetailCtrl LoadSealIconFinish, there is no icon: " + strIcon);
        }
    }

    private void LoadIcon(CEquipItem equipItem)
    {
        // The effect name and seal icon come from the item linked to the effect through
        // m_RelatedItemId. If either lookup fails, the name label is not written and no seal icon
        // loads.
        ClothEffectInfo effectInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(equipItem.m_EffectId);
        CItemInfo effectItemInfo = null;

        if (effectInfo != null)
        {
            effectItemInfo = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID(effectInfo.m_RelatedItemId);
            if (effectItemInfo != null)
            {
                m_LabelEffectName.text = effectItemInfo.m_strName;
            }
        }

        if (equipItem.ItemInfo != null)
        {
            IconLoader.LoadTextureAsync(equipItem.ItemInfo.m_strIcon, LoadItemIconFinish);
            m_ItemIcon = equipItem.ItemInfo.m_strIcon;
        }

        if (effectItemInfo != null)
        {
            IconLoader.LoadTextureAsync(effectItemInfo.m_strIcon, LoadSealIconFinish);
            m_SealIcon = effectItemInfo.m_strIcon;
        }
    }

    private void OnClickClose()
    {
        Hide();
    }
}
