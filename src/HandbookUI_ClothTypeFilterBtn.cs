/*
 * A filter button carrying one cloth type; clicking it passes itself to the library controller's
 * cloth-type filter.
 */
using LoveDance.Client.Logic.Handbook;
using UnityEngine;

/// <summary>
/// 类型筛选按钮脚本
/// </summary>
public class HandbookUI_ClothTypeFilterBtn : HandbookUI_FilterBtnBase 
{
    [SerializeField]
    private HandbookClothTypeFilter mClothTypeFilter;

    public HandbookClothTypeFilter ClothType
    {
        get { return mClothTypeFilter; }
    }
	
	void OnClick()
    {
        LibraryCtrl.OnClothTypeFilter(this);
    }
}
