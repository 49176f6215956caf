/*
 * Server message listing the main lantern zones. It sends a ushort count of picture names as
 * length-prefixed strings, then a ushort count of LanternInstanceZoneBriefInfo entries, each
 * decoding itself.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;

namespace LoveDance.Client.Network.RankingList
{
    /// <summary>
    /// The lantern's main zones: the names of their pictures, then the zones.
    /// </summary>
    public class GameMsg_S2C_RequestMainStageListRes : GameMsgBase
    {
        public List<string> m_MainPicNameList = new List<string>();
        public List<LanternInstanceZoneBriefInfo> m_MainStageList = new List<LanternInstanceZoneBriefInfo>();

        public GameMsg_S2C_RequestMainStageListRes()
            : base((int)GameMsgType.MSG_S2C_RequestMainStageListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // All names must be read before the zone count, since both come from the same buffer
            // in sequence; for example, two names are followed by the zone count and then the
            // zones.
            ushort picCount = DataIn.GetUShort();
            for (int i = 0; i < picCount; i++)
            {
                m_MainPicNameList.Add(DataIn.GetPerfixString());
            }

            ushort zoneCount = DataIn.GetUShort();
            for (int i = 0; i < zoneCount; i++)
            {
                // Each zone reads its own fields from the buffer's current position, which leaves
                // the next zone's data to be read next.
                LanternInstanceZoneBriefInfo zone = new LanternInstanceZoneBriefInfo();
                zone.doDecode(DataIn);
                m_MainStageList.Add(zone);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestMainStageListRes();
        }
    }
}
