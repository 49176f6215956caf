/*
 * Checks the sort button whose type matches the given sort type and unchecks every other button in
 * the array.
 */
using LoveDance.Client.Logic.Handbook;
using UnityEngine;

/// <summary>
/// 排序筛选脚本
/// </summary>
public class HandbookUI_SortFilter : MonoBehaviour 
{
    [SerializeField]
    private HandbookUI_SortFilterBtn[] mArrayBtn;

    /// <summary>
    /// 排序筛选初始化
    /// </summary>
    public void OnInit(HandbookSortType sortType)
    {
        for (int i = 0; i < mArrayBtn.Length; i++)
        {
            mArrayBtn[i].IsCheck = (sortType == mArrayBtn[i].SortType);
        }
    }
}
