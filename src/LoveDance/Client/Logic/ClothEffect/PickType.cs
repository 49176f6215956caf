/*
 * Names the two kinds of item that can be picked: a cloth or a seal.
 */
namespace LoveDance.Client.Logic.ClothEffect
{
    public enum PickType
    {
        Cloth,
        Seal,
    }
}
