/*
 * Loads the pet tables into one collection per table and answers lookups by quality, upgrade,
 * attribute, potential, type, egg type or incubator level. Each Parse method clears only its own
 * collections and derived values, so tables can be loaded in any order and reloaded one at a time.
 * Lookups never throw on a missing key: names come back empty, levels as 0, and records and part
 * lists as null. Three parses track a maximum while reading, exposed by PetTopQuality,
 * PetTopUpgrade and IncubatorMaxLevel. Body parts are grouped under a combined type-and-quality
 * key.
 */
using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Data.Pet;
using UnityEngine;

namespace LoveDance.Client.Data.StaticData
{
    /// <summary>
    /// The pet tables in res/Data/:
    /// PetQuality.txt (Quality, Name, MaxLevel), PetFeedItem.txt (ItemID, Kind: 1 exp, 2 endurance), PetUpgrade.txt (Upgrade, Name, Effect),
    /// PetAttribute.txt (Attribute, Name), PetPotential.txt (ID, MaxQuality, MaxUpgrade),
    /// PetImage.txt (TypeID, Model, Bone, Material, Texture) and PetAnimation.txt (TypeID, Stand,
    /// Walk, Special, Standby1, Standby2, Standby3, CoupleBoy, CoupleGirl, CoupleBoyStandby,
    /// CoupleGirlStandby, DanceNormal, DanceHappy, DanceUpset) and PetBodyPart.txt (TypeID, Quality,
    /// PartID, Model: one row per part of a pet type at a quality), PetEgg.txt (EggType, Model,
    /// NeedLevel, HatchTime, HatchMoneyType, HatchMoney, SpeedupMoneyType, SpeedupMoney) and
    /// PetIncubator.txt (Level, MoneyType, Pay: the price of the next level).
    /// </summary>
    public static class PetMgr
    {
        /// <summary>
        /// These maps are keyed by int although the tables hold bytes. The byte widens to int when
        /// stored, so lookups by int match.
        /// </summary>
        private static readonly Dictionary<int, string> s_QualityNames = new Dictionary<int, string>();
        private static readonly Dictionary<int, ushort> s_QualityMaxLevels = new Dictionary<int, ushort>();
        /// <summary>
        /// Item ids are kept in table order, and an id listed twice appears twice.
        /// </summary>
        private static readonly List<uint> s_FeedExpItems = new List<uint>();
        private static readonly List<uint> s_FeedEnduranceItems = new List<uint>();
        private static readonly Dictionary<int, string> s_UpgradeNames = new Dictionary<int, string>();
        private static readonly Dictionary<int, string> s_UpgradeEffects = new Dictionary<int, string>();
        private static readonly Dictionary<int, string> s_AttributeNames = new Dictionary<int, string>();
        /// <summary>
        /// Lookups return the very records parsed from the tables, so changing one changes it for
        /// every caller.
        /// </summary>
        private static readonly Dictionary<int, PetPotentialInfo> s_Potentials = new Dictionary<int, PetPotentialInfo>();
        private static readonly Dictionary<uint, PetImageInfo> s_Images = new Dictionary<uint, PetImageInfo>();
        private static readonly Dictionary<uint, PetAnimationInfo> s_Animations = new Dictionary<uint, PetAnimationInfo>();

        /// <summary>
        /// Maps TypeID*256 + Quality to the parts of that pet type at that quality, in table order.
        /// </summary>
        private static readonly Dictionary<uint, List<PetBodyPart>> s_BodyParts = new Dictionary<uint, List<PetBodyPart>>();

        private static readonly Dictionary<uint, PetEggBaseInfo> s_Eggs = new Dictionary<uint, PetEggBaseInfo>();
        /// <summary>
        /// Levels need not be contiguous; s_IncubatorMaxLevel is the largest key read.
        /// </summary>
        private static readonly Dictionary<ushort, PetIncubatorLevelInfo> s_IncubatorLevels = new Dictionary<ushort, PetIncubatorLevelInfo>();
        private static ushort s_IncubatorMaxLevel = 0;

        /// <summary>
        /// These hold the highest quality and upgrade read, reset to 0 when their parse starts; an
        /// empty table leaves 0.
        /// </summary>
        private static byte s_TopQuality = 0;
        private static byte s_TopUpgrade = 0;

        /// <summary>
        /// The highest quality of the quality table.
        /// </summary>
        public static byte PetTopQuality
        {
            get { return s_TopQuality; }
        }

        /// <summary>
        /// The highest upgrade of the upgrade table.
        /// </summary>
        public static byte PetTopUpgrade
        {
            get { return s_TopUpgrade; }
        }

        /// <summary>
        /// Fills the name and max-level maps in one pass. A repeated quality overwrites both
        /// entries with the later row's values.
        /// </summary>
        public static void ParsePetQualityData(Stream stream)
        {
            s_QualityNames.Clear();
            s_QualityMaxLevels.Clear();
            // Reset together with the maps, so a reload with fewer rows cannot keep a higher stale
            // maximum.
            s_TopQuality = 0;
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    byte quality = file.ReadByte("Quality");
                    s_QualityNames[quality] = file.ReadString("Name");
                    s_QualityMaxLevels[quality] = file.ReadUShort("MaxLevel");
                    // Keeps the running maximum: qualities read as 1, 3, 2 end with PetTopQuality
                    // 3 whatever the row order.
                    if (quality > s_TopQuality)
                    {
                        s_TopQuality = quality;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds both food lists. For each row the conditional picks the list by Kind and
        /// appends the row's ItemID, so foods keep table order within each kind.
        /// </summary>
        public static void ParsePetFeedItemData(Stream stream)
        {
            s_FeedExpItems.Clear();
            s_FeedEnduranceItems.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    (file.ReadByte("Kind") == 1 ? s_FeedExpItems : s_FeedEnduranceItems).Add(file.ReadUInt("ItemID"));
                }
            }
        }

        /// <summary>
        /// The foods of a kind (1 exp, else endurance), in table order.
        /// </summary>
        public static List<uint> GetFeedItems(byte kind)
        {
            // Returns the stored list itself, so callers that add or remove ids change it for
            // everyone until the next ParsePetFeedItemData.
            return kind == 1 ? s_FeedExpItems : s_FeedEnduranceItems;
        }

        /// <summary>
        /// The level a pet of the quality can reach; 0 for a quality the table lacks.
        /// </summary>
        public static ushort GetPetMaxLevelByQuality(int quality)
        {
            ushort level;
            // Example: a table that stops at quality 5 gives 0 for quality 9 instead of throwing.
            return s_QualityMaxLevels.TryGetValue(quality, out level) ? level : (ushort)0;
        }

        /// <summary>
        /// Works like the quality pass: the name and effect maps are filled together, later
        /// duplicates overwrite, and s_TopUpgrade tracks the highest upgrade.
        /// </summary>
        public static void ParsePetUpgradeData(Stream stream)
        {
            s_UpgradeNames.Clear();
            s_UpgradeEffects.Clear();
            s_TopUpgrade = 0;
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    byte upgrade = file.ReadByte("Upgrade");
                    s_UpgradeNames[upgrade] = file.ReadString("Name");
                    s_UpgradeEffects[upgrade] = file.ReadString("Effect");
                    if (upgrade > s_TopUpgrade)
                    {
                        s_TopUpgrade = upgrade;
                    }
                }
            }
        }

        /// <summary>
        /// A repeated Attribute keeps the last row's name.
        /// </summary>
        public static void ParsePetAttributeData(Stream stream)
        {
            s_AttributeNames.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    s_AttributeNames[file.ReadInt("Attribute")] = file.ReadString("Name");
                }
            }
        }

        /// <summary>
        /// Stores one record per potential ID; a later row with the same ID replaces the earlier
        /// record.
        /// </summary>
        public static void ParsePetPotentialData(Stream stream)
        {
            s_Potentials.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    PetPotentialInfo info = new PetPotentialInfo();
                    info.m_nPotentialID = file.ReadInt("ID");
                    info.m_nPetMaxQuality = file.ReadByte("MaxQuality");
                    info.m_nPetMaxUpgrade = file.ReadByte("MaxUpgrade");
                    s_Potentials[info.m_nPotentialID] = info;
                }
            }
        }

        public static void ParsePetImageData(Stream stream)
        {
            s_Images.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    PetImageInfo info = new PetImageInfo();
                    info.m_nPetTypeID = file.ReadUInt("TypeID");
                    info.m_strPetModelName = file.ReadString("Model");
                    info.m_strPetBoneName = file.ReadString("Bone");
                    info.m_strPetMaterialName = file.ReadString("Material");
                    info.m_strPetTextureName = file.ReadString("Texture");
                    // Type 0 and repeated types are logged and skipped, so the first row for a
                    // type wins. In the egg and potential tables, the last row wins.
                    if (info.m_nPetTypeID == 0 || s_Images.ContainsKey(info.m_nPetTypeID))
                    {
                        Debug.LogError("PetMgr: bad or repeated pet type in row " + file.RowNumber + " of the image table");
                        continue;
                    }
                    s_Images.Add(info.m_nPetTypeID, info);
                }
            }
        }

        public static void ParsePetAnimationData(Stream stream)
        {
            s_Animations.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    PetAnimationInfo info = new PetAnimationInfo();
                    info.m_nPetTypeID = file.ReadUInt("TypeID");
                    info.m_strStandAni = file.ReadString("Stand");
                    info.m_strWalkAni = file.ReadString("Walk");
                    info.m_strSpecialAni = file.ReadString("Special");
                    info.m_strStandbyAni_01 = file.ReadString("Standby1");
                    info.m_strStandbyAni_02 = file.ReadString("Standby2");
                    info.m_strStandbyAni_03 = file.ReadString("Standby3");
                    info.m_strCoupleBoyAni = file.ReadString("CoupleBoy");
                    info.m_strCoupleGirlAni = file.ReadString("CoupleGirl");
                    info.m_strCoupleBoyStandbyAni = file.ReadString("CoupleBoyStandby");
                    info.m_strCoupleGirlStandbyAni = file.ReadString("CoupleGirlStandby");
                    info.m_strDanceNormalAni = file.ReadString("DanceNormal");
                    info.m_strDanceHappyAni = file.ReadString("DanceHappy");
                    info.m_strDanceUpsetAni = file.ReadString("DanceUpset");
                    // Follows the image table's rule: type 0 and repeated types are rejected, and
                    // the first row for a type is kept.
                    if (info.m_nPetTypeID == 0 || s_Animations.ContainsKey(info.m_nPetTypeID))
                    {
                        Debug.LogError("PetMgr: bad or repeated pet type in row " + file.RowNumber + " of the animation table");
                        continue;
                    }
                    s_Animations.Add(info.m_nPetTypeID, info);
                }
            }
        }

        public static void ParsePetBodyPartData(Stream stream)
        {
            s_BodyParts.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    // Packs type and quality into one key. Quality is a byte below 256, so type 3
                    // at quality 2 gives 3*256+2 = 770, and no two pairs share a key while
                    // TypeID*256 fits in a uint, that is for types below 16777216.
                    uint key = file.ReadUInt("TypeID") * 256 + file.ReadByte("Quality");
                    PetBodyPart part = new PetBodyPart();
                    part.m_nBodyPartID = file.ReadInt("PartID");
                    part.m_strBodyPartModelName = file.ReadString("Model");
                    List<PetBodyPart> parts;
                    // Rows with the same type and quality append to one list, which keeps table
                    // order and may hold several parts with the same PartID.
                    if (!s_BodyParts.TryGetValue(key, out parts))
                    {
                        parts = new List<PetBodyPart>();
                        s_BodyParts.Add(key, parts);
                    }
                    parts.Add(part);
                }
            }
        }

        public static void ParsePetEggData(Stream stream)
        {
            s_Eggs.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    PetEggBaseInfo info = new PetEggBaseInfo();
                    info.m_nEggTypeID = file.ReadUInt("EggType");
                    info.m_strEggModelName = file.ReadString("Model");
                    // The (ushort) cast keeps the low 16 bits: a NeedLevel of 70000 becomes 4464,
                    // and -1 becomes 65535.
                    info.m_nNeedIncubationLevel = (ushort)file.ReadInt("NeedLevel");
                    info.m_nHatchTime = file.ReadUInt("HatchTime");
                    info.m_nHatchMoneyType = file.ReadByte("HatchMoneyType");
                    info.m_nHatchMoneyCount = file.ReadUInt("HatchMoney");
                    info.m_nSpeedupMoneyType = file.ReadByte("SpeedupMoneyType");
                    info.m_nSpeedupMoneyCount = file.ReadUInt("SpeedupMoney");
                    // A later row with the same EggType replaces the earlier one.
                    s_Eggs[info.m_nEggTypeID] = info;
                }
            }
        }

        public static void ParsePetIncubatorData(Stream stream)
        {
            s_IncubatorLevels.Clear();
            // Reset for the same reason as s_TopQuality.
            s_IncubatorMaxLevel = 0;
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    PetIncubatorLevelInfo info = new PetIncubatorLevelInfo();
                    // Uses the same (ushort) cast as NeedLevel, so values above 65535 or below 0
                    // wrap.
                    info.m_nLevel = (ushort)file.ReadInt("Level");
                    info.m_nMoneyType = file.ReadByte("MoneyType");
                    info.m_nPayValue = file.ReadUInt("Pay");
                    s_IncubatorLevels[info.m_nLevel] = info;
                    // Tracks the largest level key; levels below it may still be missing from the
                    // table.
                    if (info.m_nLevel > s_IncubatorMaxLevel)
                    {
                        s_IncubatorMaxLevel = info.m_nLevel;
                    }
                }
            }
        }

        /// <summary>
        /// The highest level of the incubator table.
        /// </summary>
        public static ushort IncubatorMaxLevel
        {
            get { return s_IncubatorMaxLevel; }
        }

        /// <summary>
        /// Returns null when no row had this EggType.
        /// </summary>
        public static PetEggBaseInfo GetEggInfo(uint eggType)
        {
            PetEggBaseInfo info;
            return s_Eggs.TryGetValue(eggType, out info) ? info : null;
        }

        public static PetIncubatorLevelInfo GetPetIncubatorLevelInfoByLevel(ushort level)
        {
            PetIncubatorLevelInfo info;
            // Returns null for a level the table lacks, including a gap below IncubatorMaxLevel.
            return s_IncubatorLevels.TryGetValue(level, out info) ? info : null;
        }

        /// <summary>
        /// The parts of a pet type at a quality; null when the table has none.
        /// </summary>
        public static List<PetBodyPart> GetPetBodyPartInfoByTypeID(uint typeID, byte quality)
        {
            List<PetBodyPart> parts;
            // Computes the key exactly as ParsePetBodyPartData does, wraparound included, so any
            // pair stored there is found here. The list returned is the stored one.
            return s_BodyParts.TryGetValue(typeID * 256 + quality, out parts) ? parts : null;
        }

        /// <summary>
        /// Empty for a quality the table lacks.
        /// </summary>
        public static string GetPetQualityName(int quality)
        {
            return GetName(s_QualityNames, quality);
        }

        /// <summary>
        /// Returns an empty string for an upgrade the table lacks.
        /// </summary>
        public static string GetPetUpgradeName(int upgrade)
        {
            return GetName(s_UpgradeNames, upgrade);
        }

        /// <summary>
        /// The effect a pet of this upgrade wears; empty when it wears none.
        /// </summary>
        public static string GetPetUpgradeEffectName(int upgrade)
        {
            return GetName(s_UpgradeEffects, upgrade);
        }

        /// <summary>
        /// Returns an empty string for an attribute the table lacks.
        /// </summary>
        public static string GetPetAttributeName(int attribute)
        {
            return GetName(s_AttributeNames, attribute);
        }

        /// <summary>
        /// Null for a potential the table lacks; the callers then use the top quality and upgrade.
        /// </summary>
        public static PetPotentialInfo GetPetPotentialInfoByID(int potential)
        {
            PetPotentialInfo info;
            return s_Potentials.TryGetValue(potential, out info) ? info : null;
        }

        /// <summary>
        /// Returns null when the type is missing or was rejected as 0. For a rejected repeat, the
        /// first row's record is still found.
        /// </summary>
        public static PetImageInfo GetPetImageInfoByTypeID(uint typeID)
        {
            PetImageInfo info;
            return s_Images.TryGetValue(typeID, out info) ? info : null;
        }

        /// <summary>
        /// Returns null when the animation table has no record for the type; ids follow the same
        /// rejection rules as the image table.
        /// </summary>
        public static PetAnimationInfo GetPetAnimationInfoByTypeID(uint typeID)
        {
            PetAnimationInfo info;
            return s_Animations.TryGetValue(typeID, out info) ? info : null;
        }

        /// <summary>
        /// Shared miss handling for the name maps: returns string.Empty instead of throwing
        /// KeyNotFoundException.
        /// </summary>
        private static string GetName(Dictionary<int, string> names, int key)
        {
            string name;
            return names.TryGetValue(key, out name) ? name : string.Empty;
        }
    }
}
