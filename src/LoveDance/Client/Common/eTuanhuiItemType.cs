/*
 * Group item kinds: None 0, Badge 1, Effect 2.
 */
namespace LoveDance.Client.Common
{
    public enum eTuanhuiItemType
    {
        ETuanhuiItem_None = 0,
        ETuanhuiItem_Badge,
        ETuanhuiItem_Effect,
    }
}
