namespace LoveDance.Client.Network.Quest
{
    /// <summary>
    /// The record of one fresher (seven-day) quest: its day, text and rewards, the VIP one apart.
    /// </summary>
    public class CFresherQuestDoc
    {
        public ushort m_QuestID = 0;
        public byte m_nDay = 0;
        public string m_QuestDes = string.Empty;
        public RewardItemAndMoney m_RewardItem = new RewardItemAndMoney();
        public RewardItemAndMoney m_VipRewardItem = new RewardItemAndMoney();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_QuestID = DataIn.GetUShort();
            m_nDay = DataIn.GetByte();
            m_QuestDes = DataIn.GetPerfixString();
            m_RewardItem.doDecode(DataIn);
            m_VipRewardItem.doDecode(DataIn);
        }
    }
}
