using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Data.Couple;
using LoveDance.Client.Data.GeneEffect;
using LoveDance.Client.Logic.Chat;
using UnityEngine;

namespace LoveDance.Client.Data.StaticData
{
    /// <summary>
    /// The effect tables: res/Data/TuanhuiEffect.txt (dance group badge effects, columns ID, Name),
    /// res/Data/WeddingSceneEffect.txt (columns BlessValue, Effect: the effect a wedding room shows
    /// from that bless value on) and res/Data/ChatHorn.txt (big horn kinds, columns Type, ItemID).
    /// The wedding ring effects are the RingEffect column of WeddingRingMgr's table.
    /// </summary>
    public static partial class EffectInfoMgr
    {
        private static readonly Dictionary<ushort, CTuanhuiEffectInfo> s_TuanhuiEffects = new Dictionary<ushort, CTuanhuiEffectInfo>();
        /// <summary>
        /// Ordered by bless value, lowest first.
        /// </summary>
        private static readonly List<CWeddingSceneEffectInfo> s_WeddingSceneEffects = new List<CWeddingSceneEffectInfo>();
        private static readonly Dictionary<int, ChatHornInfo> s_ChatHorns = new Dictionary<int, ChatHornInfo>();

        public static void ParseTuanhuiEffectData(Stream stream)
        {
            s_TuanhuiEffects.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    CTuanhuiEffectInfo info = new CTuanhuiEffectInfo();
                    info.m_nID = file.ReadUShort("ID");
                    info.m_name = file.ReadString("Name");
                    if (info.m_nID == 0 || s_TuanhuiEffects.ContainsKey(info.m_nID))
                    {
                        Debug.LogError("EffectInfoMgr: bad or repeated badge effect id in row " + file.RowNumber);
                        continue;
                    }
                    s_TuanhuiEffects.Add(info.m_nID, info);
                }
            }
        }

        public static void ParseWeddingSceneEffectData(Stream stream)
        {
            s_WeddingSceneEffects.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    CWeddingSceneEffectInfo info = new CWeddingSceneEffectInfo();
                    info.m_nBlessValue = file.ReadUInt("BlessValue");
                    info.m_EffectName = file.ReadString("Effect");
                    s_WeddingSceneEffects.Add(info);
                }
            }
            s_WeddingSceneEffects.Sort((a, b) => a.m_nBlessValue.CompareTo(b.m_nBlessValue));
        }

        public static void ParseChatHornData(Stream stream)
        {
            s_ChatHorns.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    ChatHornInfo info = new ChatHornInfo();
                    info.m_nHornType = file.ReadInt("Type");
                    info.m_HornItemID = file.ReadUInt("ItemID");
                    if (s_ChatHorns.ContainsKey(info.m_nHornType))
                    {
                        Debug.LogError("EffectInfoMgr: repeated horn type in row " + file.RowNumber);
                        continue;
                    }
                    s_ChatHorns.Add(info.m_nHornType, info);
                }
            }
        }

        /// <summary>
        /// Null for an unknown effect id.
        /// </summary>
        public static CTuanhuiEffectInfo GetTuanhuiEffectInfoById(ushort effectId)
        {
            CTuanhuiEffectInfo info;
            return s_TuanhuiEffects.TryGetValue(effectId, out info) ? info : null;
        }

        /// <summary>
        /// The effect of the highest step the bless value has reached; null below the first step.
        /// </summary>
        public static CWeddingSceneEffectInfo GetWeddingSceneEffectInfoByBlessValue(uint blessValue)
        {
            CWeddingSceneEffectInfo reached = null;
            for (int i = 0; i < s_WeddingSceneEffects.Count; ++i)
            {
                if (s_WeddingSceneEffects[i].m_nBlessValue > blessValue)
                {
                    break;
                }
                reached = s_WeddingSceneEffects[i];
            }
            return reached;
        }

        /// <summary>
        /// Null for a horn type the table lacks.
        /// </summary>
        public static ChatHornInfo GetChatHornInfoByType(int hornType)
        {
            ChatHornInfo info;
            return s_ChatHorns.TryGetValue(hornType, out info) ? info : null;
        }

        /// <summary>
        /// The ring whose model effect the item shows; null for an item that is no wedding ring.
        /// </summary>
        public static WeddingRingInfo GetWeddingRingEffectInfoByItemId(uint itemType)
        {
            List<WeddingRingInfo> rings = WeddingRingMgr.GetAllWeddingRing();
            for (int i = 0; i < rings.Count; ++i)
            {
                if (rings[i].m_nItemID == itemType)
                {
                    return rings[i];
                }
            }
            return null;
        }
    }
}
