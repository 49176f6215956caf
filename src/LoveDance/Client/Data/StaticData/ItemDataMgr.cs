using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Tips;
using UnityEngine;

namespace LoveDance.Client.Data.StaticData
{
    /// <summary>
    /// The item table, res/Data/ItemData.txt, columns: ID, Name, Icon, Atlas, Intro, Class,
    /// EquipType, SubType (the three kinds of CItemInfo.m_anType), SexNeed, IsNew, ClothEffect,
    /// ClothColor, Matune, Genes (gene:param1[:param2[:text]] separated by '|'), CoolDownTag,
    /// CoolDownTime, OldEffectCloth.
    /// </summary>
    public static class ItemDataMgr
    {
        private static readonly Dictionary<uint, CItemInfo> s_Items = new Dictionary<uint, CItemInfo>();

        public static int Count
        {
            get { return s_Items.Count; }
        }

        /// <summary>
        /// Replaces the whole table.
        /// </summary>
        public static void ParseItemData(Stream stream)
        {
            s_Items.Clear();
            AddItemData(stream);
        }

        /// <summary>
        /// Adds the rows to the table; a row whose id the table holds is skipped.
        /// </summary>
        public static void AddItemData(Stream stream)
        {
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    CItemInfo info = new CItemInfo();
                    info.m_nType = file.ReadUInt("ID");
                    info.m_strName = file.ReadString("Name");
                    info.m_strIcon = file.ReadString("Icon");
                    info.m_strAtlas = file.ReadString("Atlas");
                    info.m_strIntro = file.ReadString("Intro");
                    info.m_anType[0] = file.ReadByte("Class");
                    info.m_anType[1] = file.ReadByte("EquipType");
                    info.m_anType[2] = file.ReadByte("SubType");
                    info.m_SexNeed = (Sex_Type)file.ReadByte("SexNeed");
                    info.m_bIsNew = file.ReadBool("IsNew");
                    info.m_nClothEffect = file.ReadUInt("ClothEffect");
                    info.m_ClothColor = file.ReadInt("ClothColor");
                    info.m_nMatune = file.ReadInt("Matune");
                    info.m_nCoolDownTag = file.ReadUShort("CoolDownTag");
                    info.m_nCooldownTime = file.ReadInt("CoolDownTime");
                    info.m_bIsOldEffectCloth = file.ReadBool("OldEffectCloth");
                    foreach (string pair in file.ReadString("Genes").Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] kv = pair.Split(':');
                        ushort gene;
                        int value;
                        int param2 = 0;
                        if (kv.Length >= 2 && ushort.TryParse(kv[0], out gene) && int.TryParse(kv[1], out value) && (kv.Length < 3 || int.TryParse(kv[2], out param2)))
                        {
                            info.m_aGeneMap[gene] = new GeneInfo() { m_nGeneID = gene, m_nParam1 = value, m_nParam2 = param2, m_strParam = kv.Length > 3 ? kv[3] : string.Empty };
                        }
                    }

                    if (info.m_nType == 0 || s_Items.ContainsKey(info.m_nType))
                    {
                        Debug.LogError("ItemDataMgr: bad or repeated item id in row " + file.RowNumber);
                        continue;
                    }
                    s_Items.Add(info.m_nType, info);
                }
            }
        }

        /// <summary>
        /// Null for an id the table lacks.
        /// </summary>
        public static CItemInfo GetByID(uint itemType)
        {
            CItemInfo info;
            return s_Items.TryGetValue(itemType, out info) ? info : null;
        }

        /// <summary>
        /// The item that stands for a numerical value (money, exp...), null when the table has none.
        /// </summary>
        public static CItemInfo GetByNumType(ItemNumerical_Type numType)
        {
            foreach (CItemInfo info in s_Items.Values)
            {
                if (info.m_anType[0] == (byte)ItemClass_Type.ItemClassType_Numerical && info.m_anType[1] == (byte)numType)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// "name x count", and the days of use for an item that runs out (tips Item_ValidDays).
        /// Empty for an unknown item.
        /// </summary>
        public static string GetItemNameAndCount(uint itemType, int count, int matune)
        {
            CItemInfo info = GetByID(itemType);
            if (info == null)
            {
                return string.Empty;
            }
            string text = info.m_strName + " x" + count;
            if (matune > 0)
            {
                int days = (matune + 86399) / 86400;
                text += SystemTips.GetTipsContent("Item_ValidDays", string.Empty, days);
            }
            return text;
        }
    }
}
