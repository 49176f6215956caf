/*
 * Backs the divorce gift picker. It holds the one selected item id, with 0 meaning none, and uses
 * two checkboxes to switch the shared DivorceUI_GiftList between the divorce gift catalog and a
 * wish list supplied through InitGiftInfo. Rows report selection through CheckGiftItem and
 * UnCheckGiftItem. The send button asks the mall for the selected good and waits for
 * MSG_S2C_MallSomeGoodsResult.
 */
using LoveDance.Client.Network;
using System.Collections.Generic;
using UnityEngine;

public class DivorceUI_GiftInfo : MonoBehaviour
{
    [SerializeField]
    private UICheckboxExtern        m_GiftCheckBox;

    [SerializeField]
    private UICheckboxExtern        m_WishCheckBox;

    [SerializeField]
    private DivorceUI_GiftList      m_GiftList;

    private uint                    m_CheckItemID = 0;
    private List<uint>              m_WishList = null;

    public void InitGiftInfo(List<uint> wishlist)
    {
        m_CheckItemID = 0;
        m_WishList = wishlist;
        // If the gift box is already checked, the list is rebuilt by calling OnCheckGift directly;
        // otherwise the box is switched on so the gift tab becomes active.
        if (m_GiftCheckBox.isChecked)
        {
            OnCheckGift(true);
        }
        else
        {
            m_GiftCheckBox.CheckedInstantly = true;
        }

        m_WishCheckBox.CheckedInstantly = false;
    }

    //! 选中礼物
    public void CheckGiftItem(uint itemid)
    {
        m_CheckItemID = itemid;
    }

    //! 反选中礼物
    public void UnCheckGiftItem(uint itemid)
    {
        // Only the currently selected id is cleared, so an uncheck from one row arriving after
        // another row was checked keeps the newer selection.
        if (m_CheckItemID == itemid)
        {
            m_CheckItemID = 0;
        }
    }

    //! 点击关闭按钮
    private void OnClickCloseBtn()
    {
        m_CheckItemID = 0;
        m_WishList = null;
        //! 取消选中状态
        Transform radioRoot = m_GiftCheckBox.radioButtonRoot;
        // The radio root is cleared around the uncheck and then put back, so the box ends
        // unchecked while keeping its group for later use.
        m_GiftCheckBox.radioButtonRoot = null;
        m_GiftCheckBox.CheckedInstantly = false;
        m_GiftCheckBox.radioButtonRoot = radioRoot;

        radioRoot = m_WishCheckBox.radioButtonRoot;
        m_WishCheckBox.radioButtonRoot = null;
        m_WishCheckBox.CheckedInstantly = false;
        m_WishCheckBox.radioButtonRoot = radioRoot;
        gameObject.SetActive(false);
    }

    //! 点击选择按钮
    private void OnClickSendBtn()
    {
        // An id of 0 means nothing is selected, so the button does nothing.
        if (m_CheckItemID != 0)
        {
            List<uint> itemidArray = new List<uint>();
            itemidArray.Add(m_CheckItemID);
            MallUtil.RequestSomeGoods(itemidArray);

            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_MallSomeGoodsResult);
        }
    }

    private void OnCheckGift(bool check)
    {
        if (check)
        {
            m_GiftList.InitDivorceGiftList();
        }
    }

    private void OnCheckWish(bool check)
    {
        // After a close, or before InitGiftInfo, m_WishList is null and the list is left as it is.
        if (check && m_WishList != null)
        {
            m_GiftList.InitWishList(m_WishList);
        }
    }
}
