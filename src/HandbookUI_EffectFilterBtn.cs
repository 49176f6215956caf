/*
 * A filter button holding one effect level; a click hands itself to the library controller's
 * effect filter.
 */
using LoveDance.Client.Logic.Handbook;
using UnityEngine;

/// <summary>
/// 效果筛选的按钮
/// </summary>
public class HandbookUI_EffectFilterBtn : HandbookUI_FilterBtnBase 
{
    [SerializeField]
    private EffectLevel mEffectLevel;

    public EffectLevel Level
    {
        get { return mEffectLevel; }
    }

    void OnClick()
    {
        LibraryCtrl.OnEffectFilter(this);
    }
}
