namespace LoveDance.Client.Data.Item
{
    /// <summary>
    /// Ids of items the client names in its code (rows of res/Data/ItemData.txt).
    /// </summary>
    public enum ItemType : uint
    {
        ReSignCard = 31020,		// 补签卡, also what a studio costs
    }
}
