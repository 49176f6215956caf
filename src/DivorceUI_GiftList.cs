/*
 * Keeps a pooled, scrollable list of gift rows. Each rebuild sets m_OccupyCount to zero, hides the
 * whole pool, then claims one row per id in order, reusing pooled rows before instantiating the
 * prefab, and finally resets the scroll position. m_OccupyCount is the number of rows in use in
 * the current fill, and pool entries past it stay hidden. Every claimed row is unchecked and
 * placed in the radio group rooted at this transform, so only one gift can be checked at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class DivorceUI_GiftList : MonoBehaviour {

    [SerializeField]
    private DivorceUI_GiftInfo      m_Control;

    [SerializeField]
    private UIDraggablePanel        m_GiftPanel;

    [SerializeField]
    private UISimpleGrid            m_GiftGrid;

    [SerializeField]
    private UnityEngine.GameObject  m_GiftPrefab;

    private int                         m_OccupyCount = 0;
    private List<DivorceUI_GiftItem>    m_GiftItemList = new List<DivorceUI_GiftItem>();

    //! 初始化离婚礼物列表
    public void InitDivorceGiftList()
    {
        // Order matters: because the count is zeroed first, HideAllItem hides every pooled row.
        // For example, with a pool of 5 of which 3 were in use, all 5 are hidden before refilling.
        RecycleOccupyItem();
        HideAllItem();
        List<uint> list = DivorceData.GetGiftList();
        for (int i = 0; i < list.Count; i++ )
        {
            DivorceUI_GiftItem item = OccupyItem();
            if (item != null)
            {
                item.InitGiftItem(list[i], m_Control);
            }
        }

        m_GiftPanel.ResetPosition();
    }

    //! 初始化愿望列表
    public void InitWishList(List<uint> wishlist)
    {
        RecycleOccupyItem();
        HideAllItem();
        for (int i = 0; i < wishlist.Count; i++ )
        {
            DivorceUI_GiftItem item = OccupyItem();
            if (item != null)
            {
                item.InitGiftItem(wishlist[i], m_Control);
            }
        }

        m_GiftPanel.ResetPosition();
    }

    //! 回收已经占用的物品
    private void RecycleOccupyItem()
    {
        m_OccupyCount = 0;
    }

    //! 隐藏所有的物品
    private void HideAllItem()
    {
        // The loop starts at m_OccupyCount, so it hides only rows not claimed in the current fill.
        for (int i = m_OccupyCount; i < m_GiftItemList.Count; i++)
        {
            // The root is cleared before the uncheck and then set to this list's transform,
            // leaving each row unchecked but grouped with its siblings.
            m_GiftItemList[i].GiftCheckBox.radioButtonRoot = null;
            m_GiftItemList[i].GiftCheckBox.CheckedInstantly = false;
            m_GiftItemList[i].GiftCheckBox.radioButtonRoot = transform;
            m_GiftItemList[i].gameObject.SetActive(false);
        }
    }

    private DivorceUI_GiftItem OccupyItem()
    {
        DivorceUI_GiftItem item = null;
        // Reuse path: the pooled row at the current count is taken in order.
        if (m_OccupyCount < m_GiftItemList.Count)
        {
            item = m_GiftItemList[m_OccupyCount];
            item.GiftCheckBox.radioButtonRoot = null;
            item.GiftCheckBox.CheckedInstantly = false;
            item.GiftCheckBox.radioButtonRoot = transform;
            item.gameObject.SetActive(true);
            m_OccupyCount++;
        }
        else
        {
            // The clone starts at the prefab's own position and rotation; it is then handed to the
            // grid through AddItemToGrid.
            GameObject itemobj = (GameObject)GameObject.Instantiate(m_GiftPrefab,
                                                                    m_GiftPrefab.transform.position,
                                                                    m_GiftPrefab.transform.rotation);
            if (itemobj != null)
            {
                item = itemobj.GetComponent<DivorceUI_GiftItem>();
                // Only clones that carry DivorceUI_GiftItem join the pool and raise the count; any
                // other clone is destroyed and null is returned, and callers skip null rows.
                if (item != null)
                {
                    m_GiftGrid.AddItemToGrid(itemobj);
                    item.GiftCheckBox.radioButtonRoot = null;
                    item.GiftCheckBox.CheckedInstantly = false;
                    item.GiftCheckBox.radioButtonRoot = transform;
                    m_GiftItemList.Add(item);
                    m_OccupyCount++;
                    //! 设置字体
                    GlobalFunc.SetFont(item.gameObject);
                }
                else
                {
                    GameObject.Destroy(itemobj);
                }
            }
        }

        return item;
    }
}
