using System.Collections.Generic;

namespace LoveDance.Client.Network.DanceGroupChallenge
{
    /// <summary>
    /// A challenge stage in full: its state (0 not started, 1 under way), its song, mode and
    /// difficulty, the target (a SubTargetType and the score to reach) and the score reached, the
    /// bonus and refresh chances, the activity it needs and its rewards.
    /// </summary>
    public class ChallengeStoreyWholeInfo
    {
        public int m_nStoreyIndex = 0;
        public byte m_nStoreyState = 0;
        public ushort m_nMusicID = 0;
        public byte m_nMode = 0;
        public byte m_nLevel = 0;
        public byte m_nTargetType = 0;
        public uint m_nTargetScore = 0;
        public uint m_nCurrentScore = 0;
        public ushort m_nAdditional = 0;
        public ushort m_nCurChance = 0;
        public ushort m_nMaxChance = 0;
        public uint m_nActiveValue = 0;
        public List<RewardItemElem> m_ListReward = new List<RewardItemElem>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nStoreyIndex = DataIn.GetInt();
            m_nStoreyState = DataIn.GetByte();
            m_nMusicID = DataIn.GetUShort();
            m_nMode = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
            m_nTargetType = DataIn.GetByte();
            m_nTargetScore = DataIn.GetUInt();
            m_nCurrentScore = DataIn.GetUInt();
            m_nAdditional = DataIn.GetUShort();
            m_nCurChance = DataIn.GetUShort();
            m_nMaxChance = DataIn.GetUShort();
            m_nActiveValue = DataIn.GetUInt();
            m_ListReward.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_ListReward.Add(item);
            }
        }
    }
}
