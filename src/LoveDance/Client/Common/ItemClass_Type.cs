/*
 * Item classes with explicit values 0 to 3 and MaxNumber 4.
 */
namespace LoveDance.Client.Common
{
    public enum ItemClass_Type
    {
        ItemClassType_None = 0,
        ItemClassType_Equip = 1,
        ItemClassType_Expendable = 2,
        ItemClassType_Numerical = 3,
        ItemClassType_MaxNumber,
    }
}
