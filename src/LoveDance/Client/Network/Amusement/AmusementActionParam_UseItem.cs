using System.Collections.Generic;

namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// Use a device of the park. The client sends the device (m_ItemIndex); the server answers with
    /// the role, its partner relation (AmusePartnerType), how long the device has run, whether the
    /// role invited its partner, and what a time egg made there costs (mListCost).
    /// </summary>
    public class AmusementActionParam_UseItem : AmusementActionParam
    {
        public uint m_RoleID = 0;
        public int m_ItemIndex = 0;
        public byte m_PartnerType = 0;
        public float m_Duration = 0f;
        public bool m_bIsInviter = false;
        public List<RewardItemElem> mListCost = new List<RewardItemElem>();

        public override byte ActionType
        {
            get { return 1; }
        }

        public override void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)m_ItemIndex);
        }

        public override void doDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            m_ItemIndex = DataIn.GetByte();
            m_PartnerType = DataIn.GetByte();
            m_Duration = DataIn.GetFloat();
            m_bIsInviter = DataIn.GetBool();

            mListCost.Clear();
            ushort costCount = DataIn.GetUShort();
            for (int i = 0; i < costCount; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                mListCost.Add(item);
            }
        }
    }
}
