/*
 * Client request to buy VIP with the card chosen by m_nVipCardID, which is written as a uint and
 * forms the whole body.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_RequestBuyVip : GameMsgBase
    {
        public uint m_nVipCardID = 0;

        public GameMsg_C2S_RequestBuyVip()
            : base((int)GameMsgType.MSG_C2S_RequestBuyVip)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nVipCardID);

            return true;
        }
    }
}
