/*
 * A filter button holding one sort type; a click passes itself to the library controller's sort
 * filter.
 */
using LoveDance.Client.Logic.Handbook;
using UnityEngine;

/// <summary>
/// 排序筛选的按钮
/// </summary>
public class HandbookUI_SortFilterBtn : HandbookUI_FilterBtnBase 
{
    [SerializeField]
    private HandbookSortType mSortFilter;

    public HandbookSortType SortType
    {
        get { return mSortFilter; }
    }

    void OnClick()
    {
        LibraryCtrl.OnSortFilter(this);
    }
}
