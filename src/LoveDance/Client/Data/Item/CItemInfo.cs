/*
 * Describes one item of the table and works out what kind of thing it is from the three kind bytes
 * of m_anType, read in order: class byte first, then the equip or expendable byte, then the slot
 * byte. Each predicate checks the earlier bytes before it reads a later one, because a later byte
 * only means something once the earlier ones match. ExcludeItems and GetClothPos build on the
 * cloth predicates and the slot byte to tell which worn slots a newly worn cloth clears.
 */
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;

namespace LoveDance.Client.Data.Item
{
    /// <summary>
    /// One item of the item table (ItemDataMgr). m_anType holds the item's kind:
    /// [0] ItemClass_Type, [1] ItemEquip_Type (or ItemNumerical_Type for numerical items),
    /// [2] the cloth slot (ItemCloth_Type) of clothes, the ItemBadge_Type of badges.
    /// </summary>
    public class CItemInfo
    {
        public uint m_nType = 0;
        public string m_strName = string.Empty;
        public string m_strIcon = string.Empty;
        public string m_strAtlas = string.Empty;
        public string m_strIntro = string.Empty;
        /// <summary>
        /// Starts as three zero bytes; the predicates index [0] to [2] directly, so an array of
        /// fewer than three bytes would throw IndexOutOfRangeException.
        /// </summary>
        public byte[] m_anType = new byte[3];
        /// <summary>
        /// None: either sex.
        /// </summary>
        public Sex_Type m_SexNeed = Sex_Type.None;
        public bool m_bIsNew = false;
        public uint m_nClothEffect = 0;
        public int m_ClothColor = 0;
        /// <summary>
        /// Seconds of use; 0 or less: for ever.
        /// </summary>
        public int m_nMatune = 0;
        /// <summary>
        /// Gene id to the GeneInfo the item gives.
        /// </summary>
        public Hashtable m_aGeneMap = new Hashtable();
        /// <summary>
        /// Items of one tag share a cooldown (CoolDownData) of m_nCooldownTime seconds; 0: none.
        /// </summary>
        public ushort m_nCoolDownTag = 0;
        public int m_nCooldownTime = 0;
        /// <summary>
        /// A cloth of the old effect kind, which has no cloth-effect level.
        /// </summary>
        public bool m_bIsOldEffectCloth = false;

        public CItemInfo()
        {
        }

        public bool IsEquip()
        {
            // Looks at the class byte only; the other two bytes are not read.
            return m_anType[0] == (byte)ItemClass_Type.ItemClassType_Equip;
        }

        public bool IsExpandable()
        {
            return m_anType[0] == (byte)ItemClass_Type.ItemClassType_Expendable;
        }

        public bool IsCloth()
        {
            // Index 1 is read as an equip type only once IsEquip holds, because on an expendable
            // the same byte holds its expendable type; an expendable whose byte equals
            // ItemEquipType_Cloth still gives false.
            return IsEquip() && m_anType[1] == (byte)ItemEquip_Type.ItemEquipType_Cloth;
        }

        public bool IsBadge()
        {
            return IsEquip() && m_anType[1] == (byte)ItemEquip_Type.ItemEquipType_Badge;
        }

        public bool IsVehicle()
        {
            return IsEquip() && m_anType[1] == (byte)ItemEquip_Type.ItemEquipType_Vehicle;
        }

        public bool IsWeddingRing()
        {
            // Goes through IsBadge first, so index 2 is compared as a badge type here, not as a
            // cloth slot.
            return IsBadge() && m_anType[2] == (byte)ItemBadge_Type.ItemBadge_Type_WeddingRing;
        }

        private bool IsExpandableOf(ItemExpandable_Type type)
        {
            // Checks the class first, then compares index 1 with the given expendable type; each
            // Is...Expandable method below is a single call of this.
            return IsExpandable() && m_anType[1] == (byte)type;
        }

        public bool IsInitiativeExpandable() { return IsExpandableOf(ItemExpandable_Type.Initiative); }
        public bool IsPacketExpandable() { return IsExpandableOf(ItemExpandable_Type.Packet); }
        public bool IsBoxExpandable() { return IsExpandableOf(ItemExpandable_Type.Box); }
        public bool IsDynamicBoxExpandable() { return IsExpandableOf(ItemExpandable_Type.DynamicBox); }
        public bool IsPetEggExpandable() { return IsExpandableOf(ItemExpandable_Type.PetEgg); }
        public bool IsPetItemExpandable() { return IsExpandableOf(ItemExpandable_Type.PetItem); }
        public bool IsEffectSealExpandable() { return IsExpandableOf(ItemExpandable_Type.EffectSeal); }
        public bool IsTransformExpandable() { return IsExpandableOf(ItemExpandable_Type.Transform); }

        private bool IsClothOf(ItemCloth_Type clothType)
        {
            // Uses the same order for clothes: class, then equip type, then the slot byte. For
            // example, m_anType {Equip, Cloth, Hair} makes IsItemCloth_Type_Hair true and every
            // other slot test false.
            return IsCloth() && m_anType[2] == (byte)clothType;
        }

        public bool IsItemCloth_Type_Hair() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Hair); }
        public bool IsItemCloth_Type_Face() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Face); }
        public bool IsItemCloth_Type_Body() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Body); }
        public bool IsItemCloth_Type_Gloves() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Gloves); }
        public bool IsItemCloth_Type_Leg() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Leg); }
        public bool IsItemCloth_Type_Feet() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Feet); }
        public bool IsItemCloth_Type_Wing() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Wing); }
        public bool IsItemCloth_Type_LeftHand() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_LeftHand); }
        public bool IsItemCloth_Type_RightHand() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_RightHand); }
        public bool IsItemCloth_Type_Shoulders() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Shoulders); }
        public bool IsItemCloth_Type_Hip() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Hip); }
        public bool IsItemCloth_Type_Suit() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Suit); }
        public bool IsItemCloth_Type_Skin() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Skin); }
        public bool IsItemCloth_Type_Socks() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Socks); }
        public bool IsItemCloth_Type_Wrist() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Wrist); }
        public bool IsItemCloth_Type_Facial_Content() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Facial_Content); }
        public bool IsItemCapsule_Type_Cap() { return IsClothOf(ItemCloth_Type.ItemCloth_Type_Cap); }

        /// <summary>
        /// The slots a cloth takes off when put on: a suit the top and trousers, these the suit.
        /// </summary>
        public List<ItemCloth_Type> ExcludeItems
        {
            get
            {
                // A new list is built on each get, so a caller may change it freely; for a
                // non-cloth, or a cloth of any other slot, it stays empty.
                List<ItemCloth_Type> excludes = new List<ItemCloth_Type>();
                if (IsItemCloth_Type_Suit())
                {
                    excludes.Add(ItemCloth_Type.ItemCloth_Type_Body);
                    excludes.Add(ItemCloth_Type.ItemCloth_Type_Leg);
                }
                else if (IsItemCloth_Type_Body() || IsItemCloth_Type_Leg())
                {
                    // A body or leg cloth clears only the suit; the other half of the pair stays
                    // worn.
                    excludes.Add(ItemCloth_Type.ItemCloth_Type_Suit);
                }
                return excludes;
            }
        }

        /// <summary>
        /// The slot of a cloth (an ItemCloth_Type value).
        /// </summary>
        public int GetClothPos()
        {
            // Returns index 2 without checking IsCloth, so for a badge it gives the badge type and
            // for any other item whatever that byte holds.
            return m_anType[2];
        }
    }
}
