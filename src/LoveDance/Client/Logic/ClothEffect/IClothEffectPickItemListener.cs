namespace LoveDance.Client.Logic.ClothEffect
{
    /// <summary>
    /// Told of the item type the player picked in the pick screen.
    /// </summary>
    public interface IClothEffectPickItemListener
    {
        void OnChooseItem(uint itemType);
    }
}
