/*
 * Client request that names the buy-item medal reward to claim by the one-byte index m_nIndex.
 * doEncode writes only that byte, so indexes run from 0 to 255.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.SystemSetting
{
    public class GameMsg_C2S_RequestBuyItemGotMedalReward : GameMsgBase
    {
        public byte m_nIndex = 0;

        public GameMsg_C2S_RequestBuyItemGotMedalReward()
            : base((int)GameMsgType.MSG_C2S_RequestBuyItemGotMedalReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nIndex);

            return true;
        }
    }
}
