/*
 * Server message listing the themed lantern zones. It sends a ushort count of picture names as
 * length-prefixed strings, then a ushort count of LanternInstanceZoneBriefInfo entries, each
 * decoding itself.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;

namespace LoveDance.Client.Network.RankingList
{
    /// <summary>
    /// The lantern's themed zones: the names of their pictures, then the zones.
    /// </summary>
    public class GameMsg_S2C_RequestThemedStageListRes : GameMsgBase
    {
        public List<string> m_ThemedPicNameList = new List<string>();
        public List<LanternInstanceZoneBriefInfo> m_ThemedStageList = new List<LanternInstanceZoneBriefInfo>();

        public GameMsg_S2C_RequestThemedStageListRes()
            : base((int)GameMsgType.MSG_S2C_RequestThemedStageListRes)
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
                m_ThemedPicNameList.Add(DataIn.GetPerfixString());
            }

            ushort zoneCount = DataIn.GetUShort();
            for (int i = 0; i < zoneCount; i++)
            {
                // Each zone reads its own fields from the buffer's current position, which leaves
                // the next zone's data to be read next.
                LanternInstanceZoneBriefInfo zone = new LanternInstanceZoneBriefInfo();
                zone.doDecode(DataIn);
                m_ThemedStageList.Add(zone);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestThemedStageListRes();
        }
    }
}
