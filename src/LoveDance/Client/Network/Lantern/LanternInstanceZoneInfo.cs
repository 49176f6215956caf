/*
 * Decodes one lantern zone record from a buffer that an enclosing message is reading. It returns
 * nothing and must consume exactly its own fields: the index, two names and current stage, then a
 * counted stage list.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// A lantern zone: its name and map, the stage the player is at, and its stages.
    /// </summary>
    public class LanternInstanceZoneInfo
    {
        public byte m_ZoneIndex = 0;
        public string m_ZoneName = string.Empty;
        public string m_ZoneMapName = string.Empty;
        public byte m_CurStageIndex = 0;
        public List<LanternZoneStageBriefInfo> m_StageList = new List<LanternZoneStageBriefInfo>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_ZoneIndex = DataIn.GetByte();
            m_ZoneName = DataIn.GetPerfixString();
            m_ZoneMapName = DataIn.GetPerfixString();
            m_CurStageIndex = DataIn.GetByte();
            // Clearing first lets a reused record hold only the newly read stages.
            m_StageList.Clear();
            // Each LanternZoneStageBriefInfo reads its own fields in turn. For example, a count of
            // 4 adds four stages in the order they were sent.
            ushort stageListCount = DataIn.GetUShort();
            for (int i = 0; i < stageListCount; i++)
            {
                LanternZoneStageBriefInfo item = new LanternZoneStageBriefInfo();
                item.doDecode(DataIn);
                m_StageList.Add(item);
            }
        }
    }
}
