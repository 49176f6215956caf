/*
 * Encodes a reward preview request for one magic array at one level, asking for a page of a given
 * size.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.MagicArray
{
    public class GameMsg_C2S_RequestPreviewReward : GameMsgBase
    {
        public ushort m_nIndex = 0;
        public byte m_nLevel = 0;
        public int m_nPage = 0;
        public int m_nCount = 0;

        public GameMsg_C2S_RequestPreviewReward()
            : base((int)GameMsgType.MSG_C2S_RequestPreviewReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The order is fixed: ushort index, byte level, then two ints for the page and the
            // count. The same index, level and page come back in the reply.
            DataOut.PutUShort(m_nIndex);
            DataOut.PutByte(m_nLevel);
            DataOut.PutInt(m_nPage);
            DataOut.PutInt(m_nCount);

            return true;
        }
    }
}
