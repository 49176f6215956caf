using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Data.StaticData;

namespace LoveDance.Client.Logic.ClothEffect
{
    /// <summary>
    /// Cloth effect helpers of the screens: sprite names and the suits of worn effects.
    /// </summary>
    public static class ClothEffectData
    {
        /// <summary>
        /// Worn effects grouped by suit, in the order of the first effect of each suit; effects the
        /// table doesn't know are left out.
        /// </summary>
        public static List<ClothEffect_GroupUIInfo> ParseClothEffectInfo(List<uint> listEffectId)
        {
            List<ClothEffect_GroupUIInfo> groups = new List<ClothEffect_GroupUIInfo>();
            for (int i = 0; i < listEffectId.Count; ++i)
            {
                ClothEffectInfo info = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(listEffectId[i]);
                if (info == null)
                {
                    continue;
                }
                ClothEffect_GroupUIInfo group = groups.Find(g => g.m_SuitInfo.m_SuitID == info.m_SuitID);
                if (group == null)
                {
                    ClothEffectSuitInfo suit = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetSuitInfoBySuitId(info.m_SuitID);
                    if (suit == null)
                    {
                        continue;
                    }
                    group = new ClothEffect_GroupUIInfo() { m_SuitInfo = suit };
                    groups.Add(group);
                }
                group.m_ListEffect.Add(info);
            }
            return groups;
        }

        public static ClothEffectSuitData GetSuitData(ClothEffectSuitInfo suitInfo, ClothEffectHandbookProgress progress, ClothEffectSevenColorProgress colorProgress)
        {
            ClothEffectSuitData suitData = new ClothEffectSuitData();
            suitData.SuitInfo = suitInfo;
            suitData.m_Progress = progress.m_CompleteProgress;
            suitData.m_RainbowProcess = (ushort[])colorProgress.m_ColorProgress.Clone();
            return suitData;
        }

        /// <summary>
        /// The sprite of a seven-colour colour, empty for none.
        /// </summary>
        public static string GetClothColorSpriteName(ClothEffectSevenColorType colorType)
        {
            return colorType == ClothEffectSevenColorType.Init ? string.Empty : "qicai_" + (int)colorType;
        }

        /// <summary>
        /// The sprite of the kind of cloth a seal goes on.
        /// </summary>
        public static string GetSealPartSpriteName(ClothEffectFilter clothType)
        {
            return "yinzhang_" + clothType.ToString().ToLower();
        }
    }
}
