/*
 * Decodes the medal exchange entries: after a ushort count, each MedalExchangeInfo decodes itself
 * from the same buffer in turn. The list is cleared first, so a repeated decode replaces the
 * entries instead of adding to them, and a zero count gives an empty list.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Medal
{
    public class GameMsg_S2C_MedalExchangeInfo : GameMsgBase
    {
        public List<MedalExchangeInfo> m_listExchangeInfos = new List<MedalExchangeInfo>();

        public GameMsg_S2C_MedalExchangeInfo()
            : base((int)GameMsgType.MSG_S2C_MedalExchangeInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listExchangeInfos.Clear();
            ushort listExchangeInfosCount = DataIn.GetUShort();
            for (int i = 0; i < listExchangeInfosCount; i++)
            {
                MedalExchangeInfo item = new MedalExchangeInfo();
                item.doDecode(DataIn);
                m_listExchangeInfos.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MedalExchangeInfo();
        }
    }
}
