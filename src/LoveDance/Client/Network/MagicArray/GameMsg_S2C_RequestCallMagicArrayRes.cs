using System.Collections.Generic;

namespace LoveDance.Client.Network.MagicArray
{
    /// <summary>
    /// The answer to a call: the seconds to the array's next free call, the item every call gives, and the rewards.
    /// </summary>
    public class GameMsg_S2C_RequestCallMagicArrayRes : GameMsgBase
    {
        /// <summary>
        /// A MagicArrayErrorType value; the tips text of an error is "MagicArray_CallMagicArrayRes_" and the number.
        /// </summary>
        public byte m_nErrorType = 0;
        public ushort m_nIndex = 0;
        public uint m_nFreeCallCD = 0;
        public uint m_nItemType = 0;
        public int m_nItemCount = 0;
        public List<MagicArrayRewardInfo> m_ListReward = new List<MagicArrayRewardInfo>();

        public GameMsg_S2C_RequestCallMagicArrayRes()
            : base((int)GameMsgType.MSG_S2C_RequestCallMagicArrayRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nIndex = DataIn.GetUShort();
            m_nFreeCallCD = DataIn.GetUInt();
            m_nItemType = DataIn.GetUInt();
            m_nItemCount = DataIn.GetInt();
            m_ListReward.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                MagicArrayRewardInfo reward = new MagicArrayRewardInfo();
                reward.doDecode(DataIn);
                m_ListReward.Add(reward);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCallMagicArrayRes();
        }
    }
}
