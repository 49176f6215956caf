using System.Collections.Generic;

namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// Ask for the gifts a time egg may hold; the server answers with the recommended gift items and
    /// the rebate (percent) on their price, and the gifts the partner wishes for.
    /// </summary>
    public class AmusementActionParam_GetTimeEggGiftList : AmusementActionParam
    {
        public List<uint> m_GiftList = new List<uint>();
        public uint m_nGiftRebate = 0;
        public List<uint> m_DesireList = new List<uint>();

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
            m_DesireList.Clear();
            ushort desireCount = DataIn.GetUShort();
            for (int i = 0; i < desireCount; i++)
            {
                m_DesireList.Add(DataIn.GetUInt());
            }
        }
    }
}
