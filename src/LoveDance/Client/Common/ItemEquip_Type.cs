/*
 * Equippable item kinds from 0; Vehicle takes 3 implicitly.
 */
namespace LoveDance.Client.Common
{
    public enum ItemEquip_Type
    {
        ItemEquipType_None = 0,
        ItemEquipType_Cloth = 1,
        ItemEquipType_Badge = 2,

        //载具，放在这里
        ItemEquipType_Vehicle,

        /// <summary>
        /// MaxNumber is 4, one past Vehicle.
        /// </summary>
        ItemEquipType_MaxNumber,
    }
}
