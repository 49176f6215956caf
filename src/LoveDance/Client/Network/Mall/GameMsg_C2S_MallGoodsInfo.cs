/*
 * Encodes a goods request: one byte for the goods type, then a ushort count and that many uint
 * goods ids. The id list can be empty, which writes a zero count and nothing after it.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// Asks for goods of a MallGoodType; for MALL_SOME the goods listed in m_listGoodsID.
    /// </summary>
    public class GameMsg_C2S_MallGoodsInfo : GameMsgBase
    {
        public byte nGoodType = 0;
        public List<uint> m_listGoodsID = new List<uint>();

        public GameMsg_C2S_MallGoodsInfo()
            : base((int)GameMsgType.MSG_C2S_MallGoodsInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(nGoodType);
            DataOut.PutUShort((ushort)m_listGoodsID.Count);
            for (int i = 0; i < m_listGoodsID.Count; i++)
            {
                DataOut.PutUInt(m_listGoodsID[i]);
            }

            return true;
        }
    }
}
