/*
 * Builds the request that buys asked-for goods for another player. It writes the target role id as
 * a uint, the words as a length-prefixed string, then a ushort count and each PeddleGood's own
 * encoding.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// Buys the goods another player asked for and sends them to nDestRoleID, with the words
    /// strInfo.
    /// </summary>
    public class GameMSG_C2S_MALL_BEASKED_SEND : GameMsgBase
    {
        public uint nDestRoleID = 0;
        public string strInfo = string.Empty;
        public List<PeddleGood> m_listGoods = new List<PeddleGood>();

        public GameMSG_C2S_MALL_BEASKED_SEND()
            : base((int)GameMsgType.MSG_C2S_MALL_BEASKED_SEND)
        {
        }

        public void AddGood(PeddleGood good)
        {
            // Null goods are dropped here, so doEncode can call doEncode on every entry without
            // checking it.
            if (good != null)
            {
                m_listGoods.Add(good);
            }
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(nDestRoleID);
            DataOut.PutPerfixString(strInfo);
            // The ushort count must equal the number of goods encoded below.
            DataOut.PutUShort((ushort)m_listGoods.Count);
            for (int n = 0; n < m_listGoods.Count; n++)
            {
                m_listGoods[n].doEncode(DataOut);
            }

            return true;
        }
    }
}
