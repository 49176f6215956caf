using LoveDance.Client.Common;

namespace LoveDance.Client.Network.SignIn
{
    /// <summary>
    /// One day of the sign-in board (SigninData): its reward and whether it is signed.
    /// </summary>
    public class SigninParam
    {
        public uint m_nDayId = 0;
        public SigninState m_SigninState = SigninState.None;
        /// <summary>
        /// From the reward's parts (SigninData.GetRewardType).
        /// </summary>
        public SigninRewardType m_RewardType = SigninRewardType.None;
        /// <summary>
        /// The VIP level from which the day's reward is doubled; 0: for everyone alike.
        /// </summary>
        public uint m_nVipLevel = 0;
        public uint m_nMoney = 0;
        public uint m_nBindCoin = 0;
        public RewardItemElem m_Item = new RewardItemElem();

        /// <summary>
        /// Day id, state byte, VIP level, money, bound coin, item.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nDayId = DataIn.GetUInt();
            m_SigninState = (SigninState)DataIn.GetByte();
            m_nVipLevel = DataIn.GetUInt();
            m_nMoney = DataIn.GetUInt();
            m_nBindCoin = DataIn.GetUInt();
            m_Item.doDecode(DataIn);
        }
    }
}
