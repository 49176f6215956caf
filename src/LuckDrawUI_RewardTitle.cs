/*
 * Sets a tier heading's text from a tips key built from the tier's enum name, e.g.
 * LuckDrawItemLevel_Orange, and its effect color from the tier color.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.LuckDraw;

public class LuckDrawUI_RewardTitle : CacheItemBase
{
    [SerializeField]
    private UILabel m_LabelTitle;

    public void SetTitle(ELuckDrawItemType type)
    {
        m_LabelTitle.text = GetTitleByType(type);
        m_LabelTitle.effectColor = LuckDrawData.GetColorByType(type);
    }

    private string GetTitleByType(ELuckDrawItemType type)
    {
        string itemLevel = "LuckDrawItemLevel_" + type.ToString();
        return SystemTips.GetTipsContent(itemLevel);
    }
}
