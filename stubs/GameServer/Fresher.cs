// Stand-in of the game server: the fresher gift (a reward for each of a new role's first seven days and one for
// taking them all) and the fresher quests.
using System;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class ActivityBoard
    {
        public const int FresherDays = 7;

        /// <summary>
        /// When the role was made: its first day of the fresher gift.
        /// </summary>
        public readonly DateTime Created = DateTime.Now;

        /// <summary>
        /// Day n gives 100 times n gold and n ReSign Cards; all seven taken give 50 bound points.
        /// </summary>
        public static Reward FresherReward(int day)
        {
            return day == 0 ? new Reward(0, 50) : new Reward(100 * day, 0, 31020, (uint)day);
        }

        /// <summary>
        /// The fresher day it is for the role (1 on the day it was made).
        /// </summary>
        public int FresherDay(DateTime now)
        {
            return (now.Date - Created.Date).Days + 1;
        }

        /// <summary>
        /// A day's state (the client's FresherRewardState): taken, to take, or not yet come; day 0, the reward of
        /// all days, is to take once the seven are taken.
        /// </summary>
        public FresherRewardState FresherState(int day, DateTime now)
        {
            byte type = 0;
            if (Taken(type, day))
            {
                return FresherRewardState.Received;
            }
            if (day == 0)
            {
                for (int i = 1; i <= FresherDays; ++i)
                {
                    if (!Taken(type, i))
                    {
                        return FresherRewardState.CannotReceive;
                    }
                }
                return FresherRewardState.UnReceived;
            }
            return day <= FresherDay(now) ? FresherRewardState.UnReceived : FresherRewardState.CannotReceive;
        }
    }

    public partial class ActivityBoard
    {
        // The fresher quests, one a day from quest 1 on the first day (the client's QuestState and
        // Quest_Complete_Type): sign in once, then take a fresher gift.
        private const byte Doing = 3;
        private const byte UnAward = 4;
        private const byte HaveAward = 5;
        public static readonly string[] FresherQuests = { "Sign in on the sign-in board once.", "Take a gift of the seven days." };
        public static readonly Reward[] FresherQuestRewards = { new Reward(150, 0), new Reward(0, 30) };

        /// <summary>
        /// What the role did towards the quest (1 once done).
        /// </summary>
        public uint FresherQuestDone(int quest, Role role)
        {
            if (quest == 1)
            {
                return role.Signin.Signed > 0 ? 1u : 0u;
            }
            for (int day = 1; day <= FresherDays; ++day)
            {
                if (Taken(0, day))
                {
                    return 1;
                }
            }
            return 0;
        }

        public byte FresherQuestState(int quest, Role role)
        {
            return Taken(0, 100 + quest) ? HaveAward : (FresherQuestDone(quest, role) > 0 ? UnAward : Doing);
        }

        /// <summary>
        /// The newest quest open to the role: one more each fresher day.
        /// </summary>
        public int CurrentFresherQuest(DateTime now)
        {
            return Math.Min(FresherDay(now), FresherQuests.Length);
        }
    }

    public partial class Session
    {
        static partial void AddFresherRequests()
        {
            Add(GameMsgType.MSG_C2S_GetFresherReward, () => new GameMsg_C2S_Level(GameMsgType.MSG_C2S_GetFresherReward), (s, m) => s.OnGetFresherReward(((GameMsg_C2S_Level)m).m_nLevel));
            Add(GameMsgType.MSG_C2S_GetFresherQuestReward, () => new GameMsg_C2S_QuestID(GameMsgType.MSG_C2S_GetFresherQuestReward), (s, m) => s.OnGetFresherQuestReward(((GameMsg_C2S_QuestID)m).m_nQuestID));
        }

        /// <summary>
        /// The fresher quests as GameMsg_S2C_SendFresherQuest reads them: open, the current quest, each quest's
        /// state and progress, then each quest's day, text and rewards.
        /// </summary>
        private void OnSendFresherQuest()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            DateTime now = DateTime.Now;
            NetWriteBuffer body = new NetWriteBuffer();
            lock (m_World.Lock)
            {
                ActivityBoard board = role.Activity;
                body.PutBool(true);
                body.PutPerfixString(string.Empty);
                body.PutUShort((ushort)board.CurrentFresherQuest(now));
                body.PutUShort((ushort)ActivityBoard.FresherQuests.Length);
                for (int quest = 1; quest <= ActivityBoard.FresherQuests.Length; ++quest)
                {
                    body.PutUShort((ushort)quest);
                    body.PutByte(0);
                    body.PutPerfixString("Day " + quest);
                    body.PutByte(board.FresherQuestState(quest, role));
                    body.PutPerfixString(ActivityBoard.FresherQuests[quest - 1]);
                    body.PutByte(1);
                    body.PutByte(0);
                    body.PutUInt(0);
                    body.PutUInt(1);
                    body.PutUInt(board.FresherQuestDone(quest, role));
                    body.PutInt(ActivityBoard.FresherQuestRewards[quest - 1].Money);
                    body.PutInt(0);
                }
                body.PutUShort((ushort)ActivityBoard.FresherQuests.Length);
                for (int quest = 1; quest <= ActivityBoard.FresherQuests.Length; ++quest)
                {
                    Reward reward = ActivityBoard.FresherQuestRewards[quest - 1];
                    body.PutUShort((ushort)quest);
                    body.PutByte((byte)quest);
                    body.PutPerfixString(ActivityBoard.FresherQuests[quest - 1]);
                    body.PutByte(0);
                    reward.PutItems(body);
                    body.PutInt(reward.Money);
                    body.PutInt(reward.BindPt);
                    body.PutUShort(0);
                    body.PutByte(1);
                    body.PutUShort(0);
                    body.PutInt(0);
                    body.PutInt(0);
                    body.PutUShort(0);
                }
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SendFresherQuest, body));
        }

        /// <summary>
        /// A quest's reward, taken once when the quest is done and its day has come; refused with a tips key.
        /// </summary>
        private void OnGetFresherQuestReward(ushort quest)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            string error = null;
            lock (m_World.Lock)
            {
                ActivityBoard board = role.Activity;
                if (quest < 1 || quest > board.CurrentFresherQuest(DateTime.Now))
                {
                    error = "SevenDay_NotYet";
                }
                else if (board.FresherQuestState(quest, role) != 4)
                {
                    error = board.FresherQuestState(quest, role) == 5 ? "SevenDay_HasGetReward" : "FresherQuest_NotDone";
                }
                else
                {
                    board.Take(0, 100 + quest);
                }
            }
            if (error != null)
            {
                Send(new GameMsg_S2C_Error(GameMsgType.MSG_S2C_GetFresherQuestRewardFail, error));
                return;
            }
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(quest);
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_GetFresherQuestRewardSuc, body));
            GiveReward(ActivityBoard.FresherQuestRewards[quest - 1]);
        }

        /// <summary>
        /// The fresher gift as FresherRewardData.doDecode reads it: open through its seventh day, or until all is
        /// taken.
        /// </summary>
        private static void WriteFresherGift(NetWriteBuffer DataOut, Role role)
        {
            DateTime now = DateTime.Now;
            ActivityBoard board = role.Activity;
            bool open = board.FresherDay(now) <= ActivityBoard.FresherDays && !board.Taken(0, 0);
            DataOut.PutBool(open);
            if (!open)
            {
                return;
            }
            DataOut.PutByte((byte)board.FresherDay(now));
            DataOut.PutPerfixString("Seven days");
            DataOut.PutPerfixString("A gift for each of your first seven days, and one more for taking them all.");
            DataOut.PutInt(0);
            DataOut.PutUShort(ActivityBoard.FresherDays + 1);
            for (int day = 0; day <= ActivityBoard.FresherDays; ++day)
            {
                Reward reward = ActivityBoard.FresherReward(day);
                DataOut.PutByte((byte)day);
                DataOut.PutByte((byte)board.FresherState(day, now));
                DataOut.PutUShort(1);
                DataOut.PutByte(0);
                reward.PutItems(DataOut);
                DataOut.PutInt(reward.Money);
                DataOut.PutInt(reward.BindPt);
                DataOut.PutUShort(0);
            }
        }

        /// <summary>
        /// A day's gift taken once its day has come; when it was the last of the seven, the gift of all days
        /// follows. Refused with a tips key.
        /// </summary>
        private void OnGetFresherReward(byte day)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            string error = null;
            bool all = false;
            lock (m_World.Lock)
            {
                if (day > ActivityBoard.FresherDays)
                {
                    error = "SevenDay_NoSuchDay";
                }
                else if (role.Activity.FresherState(day, DateTime.Now) == FresherRewardState.Received)
                {
                    error = "SevenDay_HasGetReward";
                }
                else if (role.Activity.FresherState(day, DateTime.Now) != FresherRewardState.UnReceived)
                {
                    error = "SevenDay_NotYet";
                }
                else
                {
                    role.Activity.Take(0, day);
                    all = day != 0 && role.Activity.FresherState(0, DateTime.Now) == FresherRewardState.UnReceived;
                }
            }
            if (error != null)
            {
                Send(new GameMsg_S2C_Error(GameMsgType.MSG_S2C_GetFresherRewardFail, error));
                return;
            }
            Send(new GameMsg_S2C_GetFresherRewardSuc(day));
            GiveReward(ActivityBoard.FresherReward(day));
            if (all)
            {
                OnGetFresherReward(0);
            }
        }
    }
}
