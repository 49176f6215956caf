/*
 * Fills a draggable grid with one goods item per id in a list. Item objects come from a cache that
 * is created on first use and reused on later calls. Each Init call frees all cached items,
 * occupies one per id, and resets the panel's scroll position.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 推荐搭配
/// </summary>
public class HandbookUI_RecommendedList : MonoBehaviour
{
    [SerializeField]
    GameObject mItemPrefab;

    [SerializeField]
    UISimpleGrid mGrid;

    [SerializeField]
    UIDraggablePanel mDragPanel;

    DragpanelItemCache<GlobUI_GoodsItem> mItemCache;

    DragpanelItemCache<GlobUI_GoodsItem> ItemCache
    {
        get
        {
            if (mItemCache == null)
            {
                // Created on first access, when the serialized prefab and grid are already
                // assigned.
                mItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(mItemPrefab, mGrid);
            }
            return mItemCache;
        }
    }

    /// <summary>
    /// 初始化列表
    /// </summary>
    public void Init(List<uint> itemList)
    {
        // Freed before refilling, so a shorter list leaves no stale items; a null list leaves the
        // grid empty.
        ItemCache.ResetCache();

        if (itemList != null)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                GlobUI_GoodsItem item = ItemCache.OccupyItem();
                if (item != null)
                {
                    item.InitGlobItem(itemList[i]);
                }
            }
        }

        mDragPanel.ResetPosition();
    }
}
