/*
 * An amusement action parameter with action type 11. On the way out it sends only the open type
 * byte. On the way back it reads the full opening result: the two role IDs, the partner's name,
 * the words, the fixed and extra money, and three item lists.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// Open a time egg (m_bOpenType, an OpenEggType). The server answers with who opened it, with
    /// whom, the words put in, and the rewards: fixed and extra diamonds and items, and the gift.
    /// </summary>
    public class AmusementActionParam_OpenTimeEgg : AmusementActionParam
    {
        public byte m_bOpenType = 0;
        public uint m_nSelfID = 0;
        public uint m_nPartnerID = 0;
        public string m_strPartnerName = string.Empty;
        public string m_strWords = string.Empty;
        public int m_nFixedMoneyReward = 0;
        public int m_nExtraMoneyReward = 0;
        public List<RewardItemElem> m_listFixedReward = new List<RewardItemElem>();
        public List<RewardItemElem> m_listExtraReward = new List<RewardItemElem>();
        public List<RewardItemElem> m_listGiftReward = new List<RewardItemElem>();

        public override byte ActionType
        {
            // The fixed number 11 marks this parameter's action type.
            get { return 11; }
        }

        public override void doEncode(NetWriteBuffer DataOut)
        {
            // Only the open type is sent. Every other field is filled only by doDecode.
            DataOut.PutByte(m_bOpenType);
        }

        public override void doDecode(NetReadBuffer DataIn)
        {
            // The reply repeats the open type first, so decoding overwrites the value that was
            // sent.
            m_bOpenType = DataIn.GetByte();
            m_nSelfID = DataIn.GetUInt();
            m_nPartnerID = DataIn.GetUInt();
            m_strPartnerName = DataIn.GetPerfixString();
            m_strWords = DataIn.GetPerfixString();
            m_nFixedMoneyReward = DataIn.GetInt();
            m_nExtraMoneyReward = DataIn.GetInt();
            // The three lists come in a fixed order on the wire: fixed, extra, then gift. Each one
            // goes through DecodeItems.
            DecodeItems(DataIn, m_listFixedReward);
            DecodeItems(DataIn, m_listExtraReward);
            DecodeItems(DataIn, m_listGiftReward);
        }

        /// <summary>
        /// Clears the target list, reads a ushort count, then decodes that many RewardItemElem
        /// entries in order.
        /// </summary>
        private static void DecodeItems(NetReadBuffer DataIn, List<RewardItemElem> list)
        {
            list.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                list.Add(item);
            }
        }
    }
}
