using System.Collections.Generic;
using LoveDance.Client.Data.Quest;
using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Quest
{
    /// <summary>
    /// A quest's static record from the quest table the server sends (QuestData.RecvQuestData).
    /// </summary>
    public class CQuestDocNew
    {
        public class CBaseInfo
        {
            public ushort ID = 0;
            /// <summary>
            /// An eQuestTypeNew value.
            /// </summary>
            public byte Type = 0;
            public string Name = string.Empty;
            public string Description = string.Empty;
            public ushort LevelMin = 0;
        }

        /// <summary>
        /// Numerical rewards (types and values paired by index) and item rewards.
        /// </summary>
        public class CReward
        {
            public List<Quest_Reward_Type> m_Types = new List<Quest_Reward_Type>();
            public List<int> m_Values = new List<int>();
            public List<CQuestItem> m_Items = new List<CQuestItem>();

            public void doDecode(NetReadBuffer DataIn)
            {
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    m_Types.Add((Quest_Reward_Type)DataIn.GetByte());
                    m_Values.Add(DataIn.GetInt());
                }
                count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    CQuestItem item = new CQuestItem();
                    item.doDecode(DataIn);
                    m_Items.Add(item);
                }
            }
        }

        public CBaseInfo BaseInfo = new CBaseInfo();
        public CReward Reward = new CReward();
        public CReward LuckyReward = new CReward();
        /// <summary>
        /// Null when the quest drives no guide step.
        /// </summary>
        public CQuestDocGuide Guide = null;
        public List<IQuestComplete> Completes = new List<IQuestComplete>();

        /// <summary>
        /// The condition of that kind; null when the quest has none.
        /// </summary>
        public IQuestComplete GetComplete(Quest_Complete_Type eType)
        {
            for (int i = 0; i < Completes.Count; i++)
            {
                if (Completes[i].m_Type == eType)
                {
                    return Completes[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Id, type, name, description, minimum level, the common and the lucky rewards, a bool and
        /// the guide record when there is one, then the conditions.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            BaseInfo.ID = DataIn.GetUShort();
            BaseInfo.Type = DataIn.GetByte();
            BaseInfo.Name = DataIn.GetPerfixString();
            BaseInfo.Description = DataIn.GetPerfixString();
            BaseInfo.LevelMin = DataIn.GetUShort();
            Reward.doDecode(DataIn);
            LuckyReward.doDecode(DataIn);
            if (DataIn.GetBool())
            {
                Guide = new CQuestDocGuide();
                Guide.doDecode(DataIn);
            }
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                IQuestComplete complete = new IQuestComplete();
                complete.doDecode(DataIn);
                Completes.Add(complete);
            }
        }
    }
}
