/*
 * Lucky-draw prize kinds: Item 0, Money 1, Max 2.
 */
namespace LoveDance.Client.Common
{
    public enum ELuckDrawPrizeType
    {
        Item = 0,
        Money,
        Max,
    }
}
