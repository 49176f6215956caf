/*
 * Acts as one row of the gift list: it shows an item through GlobUI_GoodsItem and forwards its
 * checkbox changes, with its item id, to the DivorceUI_GiftInfo given in InitGiftItem.
 */
using UnityEngine;

public class DivorceUI_GiftItem : MonoBehaviour
{
    [SerializeField]
    private GlobUI_GoodsItem        m_Item;

    [SerializeField]
    private UICheckboxExtern        m_CheckBox;

    private DivorceUI_GiftInfo      m_Control;
    private uint                    m_ItemID;

    public UICheckboxExtern GiftCheckBox
    {
        get { return m_CheckBox; }
    }

    //! 初始化item信息
    public void InitGiftItem(uint itemid, DivorceUI_GiftInfo control)
    {
        // An id of 0 skips the display refresh but is still stored as this row's id.
        if (itemid > 0)
        {
            m_Item.InitGlobItem(itemid);
        }
        m_ItemID = itemid;
        m_Control = control;
    }

    //! 选中礼物
    private void OnCheckItem(bool check)
    {
        // Until InitGiftItem supplies a control, checkbox changes are ignored.
        if (m_Control != null)
        {
            if (check)
            {
                m_Control.CheckGiftItem(m_ItemID);
            }
            else
            {
                m_Control.UnCheckGiftItem(m_ItemID);
            }
        }
    }
}
