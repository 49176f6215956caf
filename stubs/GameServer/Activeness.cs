// Stand-in of the game server: the day's activeness, points for what the role did today (signed in, took quest
// rewards) and a reward box for each score reached, taken once a day.
using System;
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class ActivityBoard
    {
        // The tasks (the client's EActivenessCondition), each with its points and the times it takes.
        public const byte CheckIn = 1;
        public const byte Quest = 4;
        public static readonly byte[] ActivenessTasks = { CheckIn, Quest };
        public static readonly uint[] ActivenessPoints = { 10, 20 };
        public static readonly uint[] ActivenessTimes = { 1, 2 };
        public static readonly ushort[] ActivenessBoxes = { 10, 30 };
        public static readonly Reward[] ActivenessRewards = { new Reward(100, 0), new Reward(0, 20, 31020, 1) };

        private DateTime m_ActivenessDay = DateTime.Now.Date;
        private int m_nQuestsToday;
        private readonly HashSet<int> m_BoxesToday = new HashSet<int>();

        /// <summary>
        /// A new day starts the counts again.
        /// </summary>
        private void ActivenessToday(DateTime now)
        {
            if (m_ActivenessDay != now.Date)
            {
                m_ActivenessDay = now.Date;
                m_nQuestsToday = 0;
                m_BoxesToday.Clear();
            }
        }

        public void QuestRewarded(DateTime now)
        {
            ActivenessToday(now);
            m_nQuestsToday++;
        }

        /// <summary>
        /// How often the role did the task today, no more than the task asks.
        /// </summary>
        public uint ActivenessDone(int task, Role role, DateTime now)
        {
            ActivenessToday(now);
            uint done = ActivenessTasks[task] == CheckIn ? (role.Signin.Signed > 0 && role.Signin.DayToSign(now) == 0 ? 1u : 0u) : (uint)m_nQuestsToday;
            return Math.Min(done, ActivenessTimes[task]);
        }

        public ushort DayActiveness(Role role, DateTime now)
        {
            uint points = 0;
            for (int i = 0; i < ActivenessTasks.Length; ++i)
            {
                if (ActivenessDone(i, role, now) >= ActivenessTimes[i])
                {
                    points += ActivenessPoints[i];
                }
            }
            return (ushort)points;
        }

        public bool BoxTaken(int box, DateTime now)
        {
            ActivenessToday(now);
            return m_BoxesToday.Contains(box);
        }

        public void TakeBox(int box)
        {
            m_BoxesToday.Add(box);
        }
    }

    public partial class Session
    {
        static partial void AddActivenessRequests()
        {
            Add(GameMsgType.MSG_C2S_GetActivenessData, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetActivenessData), (s, m) => s.OnGetActivenessData());
            Add(GameMsgType.MSG_C2S_GetActivenessReward, () => new GameMsg_C2S_GetActivenessReward(), (s, m) => s.OnGetActivenessReward(((GameMsg_C2S_GetActivenessReward)m).Index));
        }

        /// <summary>
        /// The day's points, the tasks (points, done, times, text) and the boxes (index, score, taken, rewards).
        /// </summary>
        private void OnGetActivenessData()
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
                body.PutUShort(board.DayActiveness(role, now));
                body.PutUShort((ushort)ActivityBoard.ActivenessTasks.Length);
                for (int i = 0; i < ActivityBoard.ActivenessTasks.Length; ++i)
                {
                    body.PutByte(ActivityBoard.ActivenessTasks[i]);
                    body.PutUInt(ActivityBoard.ActivenessPoints[i]);
                    body.PutUInt(board.ActivenessDone(i, role, now));
                    body.PutUInt(ActivityBoard.ActivenessTimes[i]);
                    body.PutPerfixString(ActivityBoard.ActivenessTasks[i] == ActivityBoard.CheckIn ? "Sign in on the sign-in board." : "Take the rewards of quests.");
                }
                body.PutUShort((ushort)ActivityBoard.ActivenessBoxes.Length);
                for (int i = 0; i < ActivityBoard.ActivenessBoxes.Length; ++i)
                {
                    Reward reward = ActivityBoard.ActivenessRewards[i];
                    body.PutUShort((ushort)i);
                    body.PutUShort(ActivityBoard.ActivenessBoxes[i]);
                    body.PutBool(board.BoxTaken(i, now));
                    reward.PutItems(body);
                    body.PutUInt((uint)reward.Money);
                    body.PutUInt((uint)reward.BindPt);
                }
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_GetActivenessDataRes, body));
        }

        /// <summary>
        /// A box whose score the day's points reach, taken once a day; refused with a tips key.
        /// </summary>
        private void OnGetActivenessReward(ushort index)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            DateTime now = DateTime.Now;
            string error = null;
            lock (m_World.Lock)
            {
                ActivityBoard board = role.Activity;
                if (index >= ActivityBoard.ActivenessBoxes.Length || board.BoxTaken(index, now))
                {
                    error = "Activeness_RewardTaken";
                }
                else if (board.DayActiveness(role, now) < ActivityBoard.ActivenessBoxes[index])
                {
                    error = "Activeness_NotEnough";
                }
                else
                {
                    board.TakeBox(index);
                }
            }
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutBool(error == null);
            body.PutPerfixString(error ?? string.Empty);
            body.PutUShort(index);
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_GetActivenessRewardRes, body));
            if (error == null)
            {
                GiveReward(ActivityBoard.ActivenessRewards[index]);
            }
        }
    }
}
