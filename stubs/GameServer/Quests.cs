// Stand-in of the game server: the missions of the quest window (res/Data/Quest.txt), their progress as the server
// counts what the role did, their rewards with experience, and the rewards of each level reached
// (res/Data/LevelReward.txt).
using System;
using System.Collections.Generic;
using LoveDance.Client.Data.Quest;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Role
    {
        public readonly QuestBoard Quests = new QuestBoard();
    }

    /// <summary>
    /// A row of res/Data/Quest.txt.
    /// </summary>
    public class QuestRow
    {
        public ushort ID;
        public byte Type;
        public string Name;
        public string Description;
        public ushort LevelMin;
        public Quest_Complete_Type Complete;
        public uint Param;
        public uint Count;
        public uint Exp;
        public Reward Reward;
        /// <summary>
        /// The guide step the quest drives (None: no guide), its NPC and what the NPC says at its start and end.
        /// </summary>
        public NewGuideStep Guide;
        public string GuideNpc;
        public string GuideStart;
        public string GuideEnd;

        public static readonly List<QuestRow> All = Load();

        private static List<QuestRow> Load()
        {
            List<QuestRow> rows = new List<QuestRow>();
            foreach (string[] row in Tables.Rows("Quest.txt"))
            {
                QuestRow quest = new QuestRow();
                quest.ID = ushort.Parse(row[0]);
                quest.Type = byte.Parse(row[1]);
                quest.Name = row[2];
                quest.Description = row[3];
                quest.LevelMin = ushort.Parse(row[4]);
                quest.Complete = (Quest_Complete_Type)Enum.Parse(typeof(Quest_Complete_Type), row[5]);
                quest.Param = uint.Parse(row[6]);
                quest.Count = uint.Parse(row[7]);
                quest.Exp = uint.Parse(row[8]);
                quest.Reward = new Reward(int.Parse(row[9]), int.Parse(row[10]), ParseItems(row.Length > 11 ? row[11] : string.Empty));
                if (row.Length > 15 && row[12].Length > 0)
                {
                    quest.Guide = (NewGuideStep)Enum.Parse(typeof(NewGuideStep), row[12]);
                    quest.GuideNpc = row[13];
                    quest.GuideStart = row[14];
                    quest.GuideEnd = row[15];
                }
                rows.Add(quest);
            }
            return rows;
        }

        /// <summary>
        /// "type:count,type:count" as the Reward's pairs.
        /// </summary>
        public static uint[] ParseItems(string items)
        {
            List<uint> pairs = new List<uint>();
            foreach (string item in items.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = item.Split(':');
                pairs.Add(uint.Parse(parts[0]));
                pairs.Add(uint.Parse(parts[1]));
            }
            return pairs.ToArray();
        }

        /// <summary>
        /// The record as CQuestDocNew.doDecode reads it: no lucky reward, its guide step if any, one condition.
        /// </summary>
        public void Encode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(ID);
            DataOut.PutByte(Type);
            DataOut.PutPerfixString(Name);
            DataOut.PutPerfixString(Description);
            DataOut.PutUShort(LevelMin);
            List<KeyValuePair<Quest_Reward_Type, int>> values = new List<KeyValuePair<Quest_Reward_Type, int>>();
            if (Exp > 0)
            {
                values.Add(new KeyValuePair<Quest_Reward_Type, int>(Quest_Reward_Type.Quest_Reward_Exp, (int)Exp));
            }
            if (Reward.Money > 0)
            {
                values.Add(new KeyValuePair<Quest_Reward_Type, int>(Quest_Reward_Type.Quest_Reward_Money, Reward.Money));
            }
            if (Reward.BindPt > 0)
            {
                values.Add(new KeyValuePair<Quest_Reward_Type, int>(Quest_Reward_Type.Quest_Reward_BindMCoin, Reward.BindPt));
            }
            DataOut.PutUShort((ushort)values.Count);
            foreach (KeyValuePair<Quest_Reward_Type, int> value in values)
            {
                DataOut.PutByte((byte)value.Key);
                DataOut.PutInt(value.Value);
            }
            DataOut.PutUShort((ushort)Reward.Items.Count);
            foreach (KeyValuePair<uint, ushort> item in Reward.Items)
            {
                DataOut.PutUInt(item.Key);
                DataOut.PutUShort(item.Value);
                DataOut.PutInt(0);
                DataOut.PutByte(0);
            }
            DataOut.PutUShort(0);
            DataOut.PutUShort(0);
            DataOut.PutBool(Guide != NewGuideStep.None);
            if (Guide != NewGuideStep.None)
            {
                DataOut.PutByte((byte)Guide);
                DataOut.PutUShort(0);
                DataOut.PutInt(0);
                DataOut.PutPerfixString(string.Empty);
                DataOut.PutBool(false);
                DataOut.PutPerfixString(string.Empty);
                DataOut.PutPerfixString(GuideNpc);
                DataOut.PutPerfixString(GuideStart);
                DataOut.PutPerfixString(GuideNpc);
                DataOut.PutPerfixString(GuideEnd);
            }
            DataOut.PutUShort(1);
            DataOut.PutByte((byte)Complete);
            DataOut.PutUInt(Param);
            DataOut.PutUInt(Count);
        }
    }

    /// <summary>
    /// The role's missions: those rewarded, and the progress last told to the client.
    /// </summary>
    public class QuestBoard
    {
        private readonly HashSet<ushort> m_Rewarded = new HashSet<ushort>();
        private readonly Dictionary<ushort, uint> m_Told = new Dictionary<ushort, uint>();

        /// <summary>
        /// How far the role is with the quest's condition, no more than it asks: its level, the days it signed in, its
        /// luck draws.
        /// </summary>
        public static uint Done(QuestRow quest, Role role)
        {
            uint done = 0;
            if (quest.Complete == Quest_Complete_Type.Quest_Complete_Level)
            {
                done = role.Level;
            }
            else if (quest.Complete == Quest_Complete_Type.Quest_Complete_UseFunction && quest.Param == (uint)CompleteUseFunction.UF_RewardCheckIn)
            {
                done = (uint)role.Signin.Signed;
            }
            else if (quest.Complete == Quest_Complete_Type.Quest_Complete_UseFunction && quest.Param == (uint)CompleteUseFunction.UF_ChargeTurntable)
            {
                done = role.LuckDraw.Draws;
            }
            return Math.Min(done, quest.Count);
        }

        public QuestState State(QuestRow quest, Role role)
        {
            if (m_Rewarded.Contains(quest.ID))
            {
                return QuestState.HaveAward;
            }
            return Done(quest, role) >= quest.Count ? QuestState.UnAward : QuestState.Doing;
        }

        public void Reward(QuestRow quest)
        {
            m_Rewarded.Add(quest.ID);
        }

        /// <summary>
        /// True when the quest's progress or state differs from what the client was last told, which it now is.
        /// </summary>
        public bool Tell(QuestRow quest, Role role)
        {
            uint now = Done(quest, role) * 8 + (uint)State(quest, role);
            uint told;
            if (m_Told.TryGetValue(quest.ID, out told) && told == now)
            {
                return false;
            }
            m_Told[quest.ID] = now;
            return true;
        }

        /// <summary>
        /// The quests open to a role of the level.
        /// </summary>
        public static List<QuestRow> Open(ushort level)
        {
            return QuestRow.All.FindAll(quest => quest.LevelMin <= level);
        }
    }

    public partial class Session
    {
        static partial void AddQuestRequests()
        {
            Add(GameMsgType.MSG_C2S_GetQuestList, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetQuestList), (s, m) => s.SendQuestList());
            Add(GameMsgType.MSG_C2S_GetQuestState, () => new GameMsg_C2S_GetQuestState(), (s, m) => s.OnGetQuestState(((GameMsg_C2S_GetQuestState)m).m_QuestIDs));
            Add(GameMsgType.MSG_C2S_GetReward, () => new GameMsg_C2S_QuestID(GameMsgType.MSG_C2S_GetReward), (s, m) => s.OnGetQuestReward(((GameMsg_C2S_QuestID)m).m_nQuestID));
        }

        /// <summary>
        /// At the world's entry: the quest table (in one last part), then the role's quests.
        /// </summary>
        private void SendQuests()
        {
            NetWriteBuffer table = new NetWriteBuffer();
            table.PutUShort((ushort)QuestRow.All.Count);
            foreach (QuestRow quest in QuestRow.All)
            {
                quest.Encode(table);
            }
            NetWriteBuffer body = new NetWriteBuffer();
            byte[] bytes = table.ToArray();
            body.PutUShort((ushort)bytes.Length);
            body.PutBytes(bytes);
            body.PutBool(true);
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SendQuestNewStaticBinData, body));
            SendQuestList();
        }

        /// <summary>
        /// The quests open to the role, each with its state and its target's progress (as QuestItem reads them),
        /// then how many wait for their reward.
        /// </summary>
        private void SendQuestList()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            NetWriteBuffer body = new NetWriteBuffer();
            ushort unRewarded = 0;
            lock (m_World.Lock)
            {
                List<QuestRow> quests = QuestBoard.Open(role.Level);
                body.PutUShort((ushort)quests.Count);
                foreach (QuestRow quest in quests)
                {
                    body.PutUShort(quest.ID);
                    PutProgress(body, quest, role);
                    role.Quests.Tell(quest, role);
                    unRewarded += (ushort)(role.Quests.State(quest, role) == QuestState.UnAward ? 1 : 0);
                }
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_GetQuestList, body));
            NetWriteBuffer count = new NetWriteBuffer();
            count.PutUShort(unRewarded);
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_UnRewardQuest, count));
        }

        /// <summary>
        /// The state and the one target: its kind, what it counts, how many it asks and how many are done.
        /// </summary>
        private static void PutProgress(NetWriteBuffer DataOut, QuestRow quest, Role role)
        {
            DataOut.PutByte((byte)role.Quests.State(quest, role));
            DataOut.PutUShort(1);
            DataOut.PutByte((byte)quest.Complete);
            DataOut.PutUInt(quest.Param);
            DataOut.PutUInt(quest.Count);
            DataOut.PutUInt(QuestBoard.Done(quest, role));
        }

        /// <summary>
        /// The states of the quests asked for; a quest whose progress moved since the client last heard is told
        /// first (QuestStateChange).
        /// </summary>
        private void OnGetQuestState(List<ushort> ids)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            List<GameMsgBase> changes = new List<GameMsgBase>();
            NetWriteBuffer states = new NetWriteBuffer();
            lock (m_World.Lock)
            {
                List<QuestRow> quests = QuestBoard.Open(role.Level).FindAll(quest => ids.Contains(quest.ID));
                states.PutUShort((ushort)quests.Count);
                foreach (QuestRow quest in quests)
                {
                    states.PutUShort(quest.ID);
                    states.PutByte((byte)role.Quests.State(quest, role));
                    if (role.Quests.Tell(quest, role))
                    {
                        changes.Add(QuestChange(quest, role));
                    }
                }
            }
            foreach (GameMsgBase change in changes)
            {
                Send(change);
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_GetQuestStateRes, states));
        }

        private static GameMsgBase QuestChange(QuestRow quest, Role role)
        {
            NetWriteBuffer change = new NetWriteBuffer();
            change.PutUShort(quest.ID);
            PutProgress(change, quest, role);
            change.PutPerfixString(string.Empty);
            return new GameMsg_S2C_Body(GameMsgType.MSG_S2C_QuestStateChange, change);
        }

        /// <summary>
        /// Each open quest whose progress moved since the client last heard, told as the role's doings move it (the
        /// sign-in).
        /// </summary>
        public void TellQuestChanges()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            List<GameMsgBase> changes = new List<GameMsgBase>();
            lock (m_World.Lock)
            {
                foreach (QuestRow quest in QuestBoard.Open(role.Level))
                {
                    if (role.Quests.Tell(quest, role))
                    {
                        changes.Add(QuestChange(quest, role));
                    }
                }
            }
            foreach (GameMsgBase change in changes)
            {
                Send(change);
            }
        }

        /// <summary>
        /// A finished quest's reward, once: its items, money and experience; the result is 0, or 1 for a quest the
        /// role has not finished or has taken.
        /// </summary>
        private void OnGetQuestReward(ushort id)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            QuestRow quest = QuestRow.All.Find(row => row.ID == id);
            bool done;
            lock (m_World.Lock)
            {
                done = quest != null && quest.LevelMin <= role.Level && role.Quests.State(quest, role) == QuestState.UnAward;
                if (done)
                {
                    role.Quests.Reward(quest);
                    role.Activity.QuestRewarded(DateTime.Now);
                }
            }
            NetWriteBuffer result = new NetWriteBuffer();
            result.PutByte((byte)(done ? 0 : 1));
            result.PutUShort(id);
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_GetQuestRewardResult, result));
            if (done)
            {
                GiveReward(quest.Reward);
                AddExp(quest.Exp);
            }
        }

        /// <summary>
        /// Each level reached gives its reward of res/Data/LevelReward.txt (told with LevelUpRewardInfo, the function
        /// it unlocks last) and opens the quests of that level.
        /// </summary>
        partial void OnLevelRaised(ushort from, ushort to)
        {
            for (ushort level = (ushort)(from + 1); level <= to; ++level)
            {
                string[] row = null;
                foreach (string[] line in Tables.Rows("LevelReward.txt"))
                {
                    if (ushort.Parse(line[0]) == level)
                    {
                        row = line;
                    }
                }
                Reward reward = row == null ? new Reward(0, 0) : new Reward(int.Parse(row[1]), int.Parse(row[2]), QuestRow.ParseItems(row[3]));
                NetWriteBuffer info = new NetWriteBuffer();
                info.PutUShort(level);
                info.PutInt(reward.Money);
                info.PutInt(reward.BindPt);
                reward.PutItems(info);
                info.PutInt(row == null ? 0 : int.Parse(row[4]));
                info.PutInt(row == null ? 0 : int.Parse(row[5]));
                new Reward(0, 0, QuestRow.ParseItems(row == null ? string.Empty : row[6])).PutItems(info);
                info.PutUInt(row == null ? 0 : uint.Parse(row[7]));
                Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_LevelUpRewardInfo, info));
                GiveReward(reward);
                foreach (QuestRow quest in QuestRow.All)
                {
                    if (quest.LevelMin == level)
                    {
                        NetWriteBuffer accept = new NetWriteBuffer();
                        accept.PutUShort(quest.ID);
                        accept.PutByte((byte)m_World.Locked(() => Role.Quests.State(quest, Role)));
                        Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_AcceptQuestResult, accept));
                    }
                }
            }
        }
    }
}
