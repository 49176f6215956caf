/*
 * Decodes the successful sign-in answer: three uints in order (day, money, bound coin), then the
 * reward item, which m_Item reads itself from the same buffer.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.SignIn
{
    /// <summary>
    /// The day just signed and what it gave: money, bound coin, an item.
    /// </summary>
    public class GameMsg_S2C_CheckInSuc : GameMsgBase
    {
        public uint m_nDayId = 0;
        public uint m_nMoney = 0;
        public uint m_nBindCoin = 0;
        public RewardItemElem m_Item = new RewardItemElem();

        public GameMsg_S2C_CheckInSuc()
            : base((int)GameMsgType.MSG_S2C_CheckInSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDayId = DataIn.GetUInt();
            m_nMoney = DataIn.GetUInt();
            m_nBindCoin = DataIn.GetUInt();
            // The item is read last and into the existing m_Item object, so it must follow the
            // three uints on the wire.
            m_Item.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CheckInSuc();
        }
    }
}
