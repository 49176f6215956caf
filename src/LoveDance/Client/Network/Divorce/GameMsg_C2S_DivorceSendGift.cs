using System.Collections.Generic;
using LoveDance.Client.Network.Mall;

namespace LoveDance.Client.Network.Divorce
{
    /// <summary>
    /// Buys the goods added with AddGood as a gift for m_TargetId, the partner in the divorce.
    /// </summary>
    public class GameMsg_C2S_DivorceSendGift : GameMsgBase
    {
        public uint m_TargetId = 0;
        public List<PeddleGood> m_ListGoods = new List<PeddleGood>();

        public GameMsg_C2S_DivorceSendGift()
            : base((int)GameMsgType.MSG_C2S_DivorceSendGift)
        {
        }

        public void AddGood(PeddleGood good)
        {
            m_ListGoods.Add(good);
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_TargetId);
            DataOut.PutUShort((ushort)m_ListGoods.Count);
            for (int i = 0; i < m_ListGoods.Count; i++)
            {
                m_ListGoods[i].doEncode(DataOut);
            }

            return true;
        }
    }
}
