/*
 * Goods are collected through AddGood; doEncode then writes the screen type byte, a ushort count
 * and each good, in the order they were added.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// Buys the goods added with AddGood; nBuyFromType is the MallBuyType of the screen bought from.
    /// </summary>
    public class GameMsg_C2S_MallBuy : GameMsgBase
    {
        public byte nBuyFromType = 0;
        public List<PeddleGood> m_ListGoods = new List<PeddleGood>();

        public GameMsg_C2S_MallBuy()
            : base((int)GameMsgType.MSG_C2S_MallBuy)
        {
        }

        public void AddGood(PeddleGood good)
        {
            m_ListGoods.Add(good);
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(nBuyFromType);
            // The count goes out as a ushort, so keep the list to 65535 goods or fewer for the
            // count to match the goods that follow.
            DataOut.PutUShort((ushort)m_ListGoods.Count);
            for (int i = 0; i < m_ListGoods.Count; i++)
            {
                m_ListGoods[i].doEncode(DataOut);
            }

            return true;
        }
    }
}
