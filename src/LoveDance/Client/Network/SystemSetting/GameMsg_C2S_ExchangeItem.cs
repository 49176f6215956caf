/*
 * Builds an exchange request whose only payload is m_nLevel, written by doEncode as one byte, so
 * the level must fit in 0 to 255.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.SystemSetting
{
    public class GameMsg_C2S_ExchangeItem : GameMsgBase
    {
        public byte m_nLevel = 0;

        public GameMsg_C2S_ExchangeItem()
            : base((int)GameMsgType.MSG_C2S_ExchangeItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nLevel);

            return true;
        }
    }
}
