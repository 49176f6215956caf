/*
 * Shows one store good: its name, its icon, and its price in the coin or cash column.
 * InitStoreItem is an enumerator that the owning unit steps through. It loads the good's icon
 * atlas asynchronously, yielding once for each loader step, and then sets the icon, name and
 * price. Each load first releases the atlas kept from the previous good, and OnDisable releases it
 * too, so a pooled item keeps at most one loaded atlas. A click opens the quantity dialog on the
 * owning store, and the info button shows the item's intro text.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Loader;
using LoveDance.Client.Common;

public class PetMallUI_StoreItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_txtName;

    [SerializeField]
    private UILabel m_txtCoinValue;

    [SerializeField]
    private UILabel m_txtCashValue;

    [SerializeField]
    private UISprite m_picIcon;

    [SerializeField]
    private UICheckboxExtern m_CheckBox;

    [SerializeField]
    private UISprite m_SpriteVipSign;

    [SerializeField]
    private UIAtlas m_AtlasDefault;

    #region Pririvate Value

    private MallGood m_mallGood;
    private CItemInfo m_ItemInfoCurrent;
    private PetMallUI_Store m_Control;
    private string m_strCurAtlasName = string.Empty;
    
    #endregion

    #region Public Function

    public System.Collections.IEnumerator InitStoreItem(MallGood mallGood)
    {
        // Unchecked first so a reused node does not keep its earlier selection.
        m_CheckBox.CheckedInstantly = false;
        System.Collections.IEnumerator itor = null;
        m_mallGood = mallGood;
        CItemInfo gtItemInfo = mallGood.m_ItemInfo;

        if (gtItemInfo != null)
        {
            itor = InitEggGlobItem(gtItemInfo);
            // Steps the nested loader by hand, so the caller's coroutine yields once for each of
            // its steps.
            while (itor.MoveNext())
            {
                yield return null;
            }
            // Price after discount, with the discount given in percent: a price of 500 at 80 gives
            // 500 * 80 / 100 = 400, and integer division drops any fraction.
            SetPay(mallGood.m_nPayType, mallGood.m_nPrice*mallGood.m_nDiscount/100);
        }
        else
        {
            // Without item info nothing is loaded and the labels keep their earlier text.
            Debug.LogError("Store Egg info not exist ! Egg ID : " + mallGood.m_nType);
        }
    }

    public void OnClickEvent()
    {
        // Hands the good to the store, which opens the quantity-and-pay dialog.
        m_Control.ShowInputNumCtrl(m_mallGood);
    }

    public void OnClick_ShowInfo()
    {
        if (m_ItemInfoCurrent == null)
        {
            Debug.LogError("PetMallUI_StoreItem OnClick_ShowInfo,m_ItemInfoCurrent can not be null.");
            return;
        }

        LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(m_ItemInfoCurrent.m_strIntro, null);
    }
    #endregion


    #region PetEgg
    public System.Collections.IEnumerator InitEggGlobItem(CItemInfo itemInfo)
    {
        if (itemInfo != null)
        {
            // 释放之前加载的资源
            FreeResourcesAll();

            // Recorded before the load so the release steps can free this atlas on the next init
            // or on disable.
            m_ItemInfoCurrent = itemInfo;
            m_strCurAtlasName = m_ItemInfoCurrent.m_strAtlas;
            System.Collections.IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(m_strCurAtlasName);
            while (itor.MoveNext())
            {
                yield return null;
            }

            UIAtlas tempAtlas = (UIAtlas)UIAtlasLoader.GetUIAtlas(m_strCurAtlasName);
            // A null atlas is only logged, and the icon stays as it was.
            if (tempAtlas != null)
            {
                SetIcon(tempAtlas, m_ItemInfoCurrent.m_strIcon);
            }
            else
            {
                Debug.LogError("Atlas: " + m_strCurAtlasName + " not exist");
            }

            SetLabel(m_ItemInfoCurrent.m_strName);            
        }
        else
        {
            Debug.LogError("PetMallUI_StoreItem InitEggGlobItem, itemInfo can not be null.");
        }
    }

    #endregion

    #region Private Unity Function

    // Use this for initialization
    void Start()
    {
        if (m_txtName != null)
        {
            m_txtName.font = GlobalValue.s_UIFont;
        }
        if (m_txtCashValue != null)
        {
            m_txtCashValue.font = GlobalValue.s_UIFont;
        }
        if (m_txtCoinValue != null)
        {
            m_txtCoinValue.font = GlobalValue.s_UIFont;
        }
        // With the parent as radio root, checking one item's box unchecks its siblings.
        m_CheckBox.radioButtonRoot = this.transform.parent;
        m_Control = NGUITools.FindInParents<PetMallUI_Store>(gameObject);
    }
    
    void OnDisable()
    {
        FreeResourcesAll();
    }

    #endregion

    #region Private Function

    private void SetIcon(UIAtlas newAtlas, string spriteName)
    {
        if (m_picIcon != null)
        {
            m_picIcon.atlas = newAtlas;
            m_picIcon.spriteName = spriteName;
			Vector3 spriteScale = GlobalFunc.SpriteScale(newAtlas, spriteName);
			m_picIcon.transform.localScale = spriteScale;
        }
    }

    private void SetLabel(string text)
    {
        if (m_txtName != null)
        {
            m_txtName.text = text;
        }
    }

    private void SetVipSign(bool isVip)
    {
        m_SpriteVipSign.gameObject.SetActive(isVip);
    }

    /// <summary>
    /// Pay type 2 fills the coin column and 1 fills the cash column; the unused column, or both
    /// columns for any other type, shows "--".
    /// </summary>
    private void SetPay(byte nType, uint nValue)
    {
        switch (nType)
        {
            case 2:
                m_txtCoinValue.text = nValue.ToString();
                m_txtCashValue.text = "--";
                break;
            case 1:
                m_txtCoinValue.text = "--";
                m_txtCashValue.text = nValue.ToString();
                break;
            default:
                m_txtCoinValue.text = "--";
                m_txtCashValue.text = "--";
                break;
        }
    }

    #endregion

    #region RelaseResource
    // 释放全部资源，包括贴图、图集、通过索引loadAtlasAsyn的图集
    private void FreeResourcesAll()
    {
        // ByInfo clears the stored name after it releases, so ByName then finds it empty and the
        // same atlas is not released twice.
        FreeResourcesByInfo();
        FreeResourcesByName();
    }
    // 通过物品信息，释放贴图资源
    private void FreeResourcesByInfo()
    {
        // 根据贴图名称释放 通过Item索引得到的Atlas
        if (m_ItemInfoCurrent != null)
        {
            // Points the icon at the default atlas's "wenhao" sprite before the release, so it
            // never shows a released atlas.
            SetIcon(m_AtlasDefault, "wenhao");
            UIAtlasLoader.ReleaseUIAtlas(m_ItemInfoCurrent.m_strAtlas);
            m_ItemInfoCurrent = null;
            m_strCurAtlasName = string.Empty;
        }
    }
    // 通过贴图名称，释放loadAtlasAsyn的图集
    private void FreeResourcesByName()
    {
        // 根据AtlasName释放 通过loadAtlasAsyn索引得到的Atlas
        if (!string.IsNullOrEmpty(m_strCurAtlasName))
        {
            SetIcon(m_AtlasDefault, "wenhao");
            UIAtlasLoader.ReleaseUIAtlas(m_strCurAtlasName);
            m_strCurAtlasName = string.Empty;
        }
    }

    #endregion
    
}
