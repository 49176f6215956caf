/*
 * Represents one pooled entry on a preview page. It shows a reward item's icon and joins the
 * page's radio group. When checked, an equippable item reveals a preview button, while any other
 * item shows its intro in an OK box. The button forwards the looked-up item info to the owning
 * preview control, and hiding the entry resets it for reuse by the cache.
 */
using UnityEngine;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;

public class MagicArray_PreviewItem : DragpanelItem
{
    [SerializeField]
    GlobUI_GoodsItem m_Item;
    [SerializeField]
    UICheckboxExtern m_Checkbox;
    [SerializeField]
    UIImageButton m_BtnPreview;

    MagicArray_PreviewControl m_Control;
    CItemInfo m_ItemInfo;

    public override void OnHideItem()
    {
        base.OnHideItem();
        ClearPreview();
    }

    /// <summary>
    /// A null element leaves the entry untouched. An item ID that is not found keeps the previous
    /// m_ItemInfo and leaves the icon as it was, which is hidden after ClearPreview.
    /// </summary>
    public void InitPreview(RewardItemElem itemInfo, Transform rootTrans, MagicArray_PreviewControl control)
    {
        if (itemInfo != null)
        {
            m_Control = control;
            m_Checkbox.radioButtonRoot = null;
            m_Checkbox.CheckedInstantly = false;
            m_Checkbox.radioButtonRoot = rootTrans;
            CItemInfo temp = ItemDataMgr.GetByID(itemInfo.m_nItemID);
            if (temp != null)
            {
                m_ItemInfo = temp;
                m_Item.gameObject.SetActive(true);
                m_Item.InitGlobItem(itemInfo.m_nItemID, itemInfo.m_nCount, itemInfo.m_nMatune);
            }
        }
    }

    void ClearPreview()
    {
        m_Checkbox.radioButtonRoot = null;
        m_Checkbox.CheckedInstantly = false;
        m_Item.gameObject.SetActive(false);
        m_BtnPreview.gameObject.SetActive(false);
        m_ItemInfo = null;
    }

    void OnCheckItem(bool isCheck)
    {
        if (isCheck)
        {
            if (m_ItemInfo != null)
            {
                if (m_ItemInfo.IsEquip())
                {
                    // Only badges with m_anType[2] equal to 2 can be previewed. Other badges show
                    // their intro, as non-equipment does.
                    if (m_ItemInfo.IsBadge() && m_ItemInfo.m_anType[2] != 2)  
                    {
                        TipsBoxMgr.ShowOKTipsBox(m_ItemInfo.m_strIntro);
                    }
                    else
                    {
                        m_BtnPreview.gameObject.SetActive(true);
                    }
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(m_ItemInfo.m_strIntro);
                }
            }
        }
        else
        {
            // Unchecking, for example when another entry in the radio group is chosen, hides the
            // preview button.
            m_BtnPreview.gameObject.SetActive(false);
        }
    }

    void OnClickPreviewBtn()
    {
        if (m_Control != null)
        {
            m_Control.RequestPreviewEquip(m_ItemInfo);
        }
    }
}
