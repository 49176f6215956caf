/*
 * Lists equipment slots from 0 upward. Begin and Hair share 0, so a loop from Begin to below Max
 * visits each of the 17 slots once. Count equals Max (17), and a slot added before Max raises
 * both.
 */
namespace LoveDance.Client.Common
{
    /// <summary>
    /// Equipment slots; a slot's value is its index in the equip column.
    /// </summary>
    public enum ItemCloth_Type
    {
        ItemCloth_Type_Begin = 0,
        ItemCloth_Type_Hair = 0,
        ItemCloth_Type_Face,
        ItemCloth_Type_Body,
        ItemCloth_Type_Gloves,
        ItemCloth_Type_Leg,
        ItemCloth_Type_Cap,
        ItemCloth_Type_Feet,
        ItemCloth_Type_Wing,
        ItemCloth_Type_LeftHand,
        ItemCloth_Type_RightHand,
        ItemCloth_Type_Shoulders,
        ItemCloth_Type_Hip,
        ItemCloth_Type_Suit,
        ItemCloth_Type_Skin,
        ItemCloth_Type_Socks,
        ItemCloth_Type_Wrist,
        ItemCloth_Type_Facial_Content,
        ItemCloth_Type_Max,
        ItemCloth_Type_Count = ItemCloth_Type_Max,
    }
}
