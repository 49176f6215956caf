/*
 * Encodes a magic array call request: a byte call type, then a ushort array index.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.MagicArray
{
    public class GameMsg_C2S_RequestCallMagicArray : GameMsgBase
    {
        public byte m_nCallType = 0;
        public ushort m_nIndex = 0;

        public GameMsg_C2S_RequestCallMagicArray()
            : base((int)GameMsgType.MSG_C2S_RequestCallMagicArray)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The call type must be written before the index to match the layout the receiver
            // reads.
            DataOut.PutByte(m_nCallType);
            DataOut.PutUShort(m_nIndex);

            return true;
        }
    }
}
