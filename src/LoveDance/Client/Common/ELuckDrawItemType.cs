/*
 * Lucky-draw item tiers from White 0 to Orange 4.
 */
namespace LoveDance.Client.Common
{
    public enum ELuckDrawItemType
    {
        White = 0,
        Green,
        Blue,
        Purple,
        Orange,
        /// <summary>
        /// Max is 5, the tier count.
        /// </summary>
        Max,
    }
}
