/*
 * Decodes a list of medal conditions: a ushort count, then each MedalConditionInfo reads its own
 * fields in turn. The list is cleared first, so decoding the same instance twice leaves only the
 * second body's entries, and a count of zero leaves it empty.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Medal
{
    public class GameMSg_S2C_GetMedalConditionInfo : GameMsgBase
    {
        public List<MedalConditionInfo> m_listConditionInfo = new List<MedalConditionInfo>();

        public GameMSg_S2C_GetMedalConditionInfo()
            : base((int)GameMsgType.MSG_S2C_GetMedalConditionInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listConditionInfo.Clear();
            ushort listConditionInfoCount = DataIn.GetUShort();
            for (int i = 0; i < listConditionInfoCount; i++)
            {
                MedalConditionInfo item = new MedalConditionInfo();
                item.doDecode(DataIn);
                m_listConditionInfo.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSg_S2C_GetMedalConditionInfo();
        }
    }
}
