/*
 * Decodes the heart-beat teams formed after partner selection: a ushort count followed by that
 * many HeartBeatTeamInfo records, each decoded from the buffer in order and appended to
 * m_HBTeamInfo.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The heart-beat teams once the partners were chosen.
    /// </summary>
    public class GameMsg_S2C_EndToSelectPartner : GameMsgBase
    {
        public List<HeartBeatTeamInfo> m_HBTeamInfo = new List<HeartBeatTeamInfo>();

        public GameMsg_S2C_EndToSelectPartner()
            : base((int)GameMsgType.MSG_S2C_EndToSelectPartner)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The list is cleared first so entries from an earlier decode of the same instance are
            // dropped. A count of 0 leaves it empty.
            m_HBTeamInfo.Clear();
            ushort hBTeamInfoCount = DataIn.GetUShort();
            for (int i = 0; i < hBTeamInfoCount; i++)
            {
                HeartBeatTeamInfo item = new HeartBeatTeamInfo();
                item.doDecode(DataIn);
                m_HBTeamInfo.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EndToSelectPartner();
        }
    }
}
