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

    public partial class Session
    {
        static partial void AddFresherRequests()
        {
            Add(GameMsgType.MSG_C2S_GetFresherReward, () => new GameMsg_C2S_Level(GameMsgType.MSG_C2S_GetFresherReward), (s, m) => s.OnGetFresherReward(((GameMsg_C2S_Level)m).m_nLevel));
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
