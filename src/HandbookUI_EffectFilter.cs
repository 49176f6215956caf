/*
 * Checks the button whose effect level matches the given level and clears the check on every other
 * button.
 */
using LoveDance.Client.Logic.Handbook;
using UnityEngine;

/// <summary>
/// 效果筛选脚本
/// </summary>
public class HandbookUI_EffectFilter : MonoBehaviour 
{
    [SerializeField]
    private HandbookUI_EffectFilterBtn[] mArrayBtn;

    /// <summary>
    /// 效果筛选的初始化
    /// </summary>
    public void OnInit(EffectLevel effectLevel)
    {
        for (int i = 0; i < mArrayBtn.Length; i++)
        {
            mArrayBtn[i].IsCheck = (effectLevel == mArrayBtn[i].Level);
        }
    }
}
