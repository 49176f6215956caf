using System.Collections.Generic;

namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// Ask for the gifts a time egg may hold; the server answers with the recommended gift items and
    /// the rebate (percent) on their price.
    /// </summary>
    public class AmusementActionParam_GetTimeEggGiftList : AmusementActionParam
    {
        public List<uint> m_GiftList = new List<uint>();
        public uint m_nGiftRebate = 0;

        public override byte ActionType
        {
            get { return 8; }
        }

        public override void doDecode(NetReadBuffer DataIn)
        {
            m_GiftList.Clear();
            ushort giftCount = DataIn.GetUShort();
            for (int i = 0; i < giftCount; i++)
            {
                m_GiftList.Add(DataIn.GetUInt());
            }
            m_nGiftRebate = DataIn.GetUInt();
        }
    }
}
