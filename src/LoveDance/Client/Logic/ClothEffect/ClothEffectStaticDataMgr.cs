/*
 * Loads the four cloth effect tables into lookups and answers queries on them. Each Parse method
 * clears only its own tables and fills them row by row from an XQFileStream, so the files can be
 * loaded in any order and reloaded one at a time. The effect table also builds the level-up costs
 * and one ClothEffectSuitMgr per suit id, while the seal, suit and colour tables stand alone.
 * Lookups return null for unknown keys instead of throwing.
 */
using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Common;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Network;
using UnityEngine;

namespace LoveDance.Client.Logic.ClothEffect
{
    /// <summary>
    /// The cloth effect tables of res/Data:
    /// ClothEffect.txt (EffectID, Level, ClothType, SuitID, RelatedItem, NextEffect, and for a level-up
    /// CostMoneyType, CostMoney, CostItems, DiscountMoney, DiscountItems; items as id:count|id:count),
    /// ClothEffectSeal.txt (ItemType, Level, SuitID, ClothType (a ClothEffectFilter), Effects as
    /// slot:effectId|...), ClothEffectSuit.txt (SuitID, Name, Desc, Icon, PreviewTex) and
    /// ClothEffectColor.txt (Color, Boy, Girl: the item types of hair|face|body|gloves|leg|shoes|suit|skin).
    /// </summary>
    public class ClothEffectStaticDataMgr
    {
        /// <summary>
        /// Keyed by effect id. Id 0 is never stored, which lets a next-effect id of 0 mean the top
        /// level.
        /// </summary>
        private readonly Dictionary<uint, ClothEffectInfo> m_Effects = new Dictionary<uint, ClothEffectInfo>();
        /// <summary>
        /// Has an entry only for effects whose NextEffect is non-zero. The level-up seed relies on
        /// this to exclude top-level clothes.
        /// </summary>
        private readonly Dictionary<uint, ClothEffectLevelUpInfo> m_LevelUps = new Dictionary<uint, ClothEffectLevelUpInfo>();
        private readonly Dictionary<uint, ClothEffectSealInfo> m_Seals = new Dictionary<uint, ClothEffectSealInfo>();
        /// <summary>
        /// A list rather than a dictionary, so repeated suit ids are all kept and lookups return
        /// the first.
        /// </summary>
        private readonly List<ClothEffectSuitInfo> m_Suits = new List<ClothEffectSuitInfo>();
        private readonly Dictionary<uint, ClothEffectSuitMgr> m_SuitMgrs = new Dictionary<uint, ClothEffectSuitMgr>();
        private readonly Dictionary<uint, ClothEffectColorInfo> m_Colors = new Dictionary<uint, ClothEffectColorInfo>();

        public void ParseClothEffectData(Stream stream)
        {
            m_Effects.Clear();
            m_LevelUps.Clear();
            // Suit managers are built from the effect rows, so they are cleared along with them.
            m_SuitMgrs.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    ClothEffectInfo info = new ClothEffectInfo();
                    info.m_EffectID = file.ReadUInt("EffectID");
                    info.m_Level = file.ReadUShort("Level");
                    info.m_ItemClothType = file.ReadByte("ClothType");
                    info.m_SuitID = file.ReadUInt("SuitID");
                    info.m_RelatedItemId = file.ReadUInt("RelatedItem");
                    info.m_NextLevelEffectId = file.ReadUInt("NextEffect");
                    // A row with effect id 0, or with an id already loaded, is logged and skipped.
                    // Its suit and level-up data are dropped too, so the first row of a repeated
                    // id wins.
                    if (info.m_EffectID == 0 || m_Effects.ContainsKey(info.m_EffectID))
                    {
                        Debug.LogError("ClothEffectStaticDataMgr: bad or repeated effect id in row " + file.RowNumber);
                        continue;
                    }
                    m_Effects.Add(info.m_EffectID, info);
                    GetOrAddSuitMgr(info.m_SuitID).AddEffect(info);
                    // The cost columns are read only for rows that level up. The normal cost and
                    // the discount cost share the same money type.
                    if (info.m_NextLevelEffectId != 0)
                    {
                        ClothEffectLevelUpInfo levelUp = new ClothEffectLevelUpInfo();
                        levelUp.m_EffectID = info.m_EffectID;
                        levelUp.m_Level = info.m_Level;
                        levelUp.m_NextLevelEffectId = info.m_NextLevelEffectId;
                        int moneyType = file.ReadInt("CostMoneyType");
                        levelUp.m_LevelUpCostInfo = ReadCost(moneyType, file.ReadUInt("CostMoney"), file.ReadString("CostItems"));
                        levelUp.m_DiscountsLevelUpCostInfo = ReadCost(moneyType, file.ReadUInt("DiscountMoney"), file.ReadString("DiscountItems"));
                        m_LevelUps.Add(info.m_EffectID, levelUp);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one cost from a money type, an amount and an item string.
        /// </summary>
        private static ClothEffectLevelUpCostInfo ReadCost(int moneyType, uint money, string items)
        {
            ClothEffectLevelUpCostInfo cost = new ClothEffectLevelUpCostInfo();
            cost.m_LevelCostMoneyType = moneyType;
            cost.m_LevelCostMoneyNum = money;
            // Items come as id:count pairs split on '|'. For example, "101:2|205:1" gives 2 of
            // item 101 and 1 of item 205, and an empty string gives no items. A pair without ':',
            // with non-numeric parts or with a count above the ushort range throws, which stops
            // the parse.
            foreach (string pair in items.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split(':');
                cost.m_ListLevelCostItem.Add(new RewardItemElem() { m_nItemID = uint.Parse(kv[0]), m_nCount = ushort.Parse(kv[1]) });
            }
            return cost;
        }

        public void ParseClothEffectSealData(Stream stream)
        {
            m_Seals.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    ClothEffectSealInfo info = new ClothEffectSealInfo();
                    info.m_ItemType = file.ReadUInt("ItemType");
                    info.m_Level = file.ReadUShort("Level");
                    info.m_SuitID = file.ReadUInt("SuitID");
                    info.m_ClothType = (ClothEffectFilter)file.ReadByte("ClothType");
                    // Effects map a cloth slot to an effect id. For example, "1:500|3:600" gives
                    // slot 1 effect 500 and slot 3 effect 600, and a repeated slot keeps the last
                    // id.
                    foreach (string pair in file.ReadString("Effects").Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] kv = pair.Split(':');
                        info.m_DicEffectId[(ItemCloth_Type)int.Parse(kv[0])] = uint.Parse(kv[1]);
                    }
                    // A later row with the same item type replaces the earlier one.
                    m_Seals[info.m_ItemType] = info;
                }
            }
        }

        public void ParseClothEffectSuitData(Stream stream)
        {
            // Clears only the suit list. Suit managers come from the effect table and are not
            // touched here.
            m_Suits.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    ClothEffectSuitInfo info = new ClothEffectSuitInfo();
                    info.m_SuitID = file.ReadUInt("SuitID");
                    info.m_strName = file.ReadString("Name");
                    info.m_strDesc = file.ReadString("Desc");
                    info.m_strIcon = file.ReadString("Icon");
                    info.m_strPreviewTex = file.ReadString("PreviewTex");
                    m_Suits.Add(info);
                }
            }
        }

        public void ParseClothEffectColorData(Stream stream)
        {
            m_Colors.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    ClothEffectColorInfo info = new ClothEffectColorInfo();
                    info.m_Color = file.ReadUInt("Color");
                    info.m_BoyCloth = ReadColorCloth(file.ReadUIntList("Boy"));
                    info.m_GirlCloth = ReadColorCloth(file.ReadUIntList("Girl"));
                    // A repeated colour keeps the last row.
                    m_Colors[info.m_Color] = info;
                }
            }
        }

        private static ClothEffectColorCloth ReadColorCloth(List<uint> items)
        {
            ClothEffectColorCloth cloth = new ClothEffectColorCloth();
            // At most eight ids are copied in slot order, missing ones stay 0 and extra ones are
            // ignored. For example, a list of three sets hair, face and body and leaves the other
            // five at 0.
            uint[] ids = new uint[8];
            items.CopyTo(0, ids, 0, System.Math.Min(items.Count, ids.Length));
            cloth.m_ItemHair = ids[0];
            cloth.m_ItemFace = ids[1];
            cloth.m_ItemBody = ids[2];
            cloth.m_ItemGloves = ids[3];
            cloth.m_ItemLeg = ids[4];
            cloth.m_ItemShoes = ids[5];
            cloth.m_ItemSuit = ids[6];
            cloth.m_ItemSkin = ids[7];
            return cloth;
        }

        private ClothEffectSuitMgr GetOrAddSuitMgr(uint suitId)
        {
            ClothEffectSuitMgr mgr;
            if (!m_SuitMgrs.TryGetValue(suitId, out mgr))
            {
                // A manager is created on first use, so every suit id in the effect table,
                // including 0, gets one.
                mgr = new ClothEffectSuitMgr() { m_SuitID = suitId };
                m_SuitMgrs.Add(suitId, mgr);
            }
            return mgr;
        }

        public ClothEffectInfo GetClothEffectInfoByEffectId(uint effectId)
        {
            ClothEffectInfo info;
            return m_Effects.TryGetValue(effectId, out info) ? info : null;
        }

        /// <summary>
        /// The effect the given one levels up to; null at the top level.
        /// </summary>
        public ClothEffectInfo GetNextLevelEffect(uint effectId)
        {
            ClothEffectInfo info = GetClothEffectInfoByEffectId(effectId);
            // Returns null when the effect is unknown, when its next id is 0 (never stored), or
            // when that id has no row.
            return info != null ? GetClothEffectInfoByEffectId(info.m_NextLevelEffectId) : null;
        }

        public ClothEffectLevelUpInfo GetLevelUpInfo(uint effectId)
        {
            ClothEffectLevelUpInfo info;
            return m_LevelUps.TryGetValue(effectId, out info) ? info : null;
        }

        public ClothEffectSealInfo GetClothEffectSealInfo(uint itemType)
        {
            ClothEffectSealInfo info;
            return m_Seals.TryGetValue(itemType, out info) ? info : null;
        }

        public List<ClothEffectSuitInfo> ListSuitInfo()
        {
            // Returns a new list on each call, so callers can change it without touching m_Suits.
            return new List<ClothEffectSuitInfo>(m_Suits);
        }

        public ClothEffectSuitInfo GetSuitInfoBySuitId(uint suitId)
        {
            // A linear search that returns null when no suit has that id.
            return m_Suits.Find(suit => suit.m_SuitID == suitId);
        }

        public ClothEffectSuitMgr GetSuitMgr(uint suitId)
        {
            ClothEffectSuitMgr mgr;
            return m_SuitMgrs.TryGetValue(suitId, out mgr) ? mgr : null;
        }

        public ClothEffectColorInfo GetClothEffectColorInfo(uint color)
        {
            ClothEffectColorInfo info;
            return m_Colors.TryGetValue(color, out info) ? info : null;
        }
    }
}
