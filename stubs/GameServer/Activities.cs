// Stand-in of the game server: the activities it runs (the activity centre and the fresher gift), what each role
// has done towards them, and their rewards, taken once each when the condition is met.
using System;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Role
    {
        public readonly ActivityBoard Activity = new ActivityBoard();
    }

    /// <summary>
    /// A reward: items (type, count), gold and bound points.
    /// </summary>
    public class Reward
    {
        public readonly List<KeyValuePair<uint, ushort>> Items = new List<KeyValuePair<uint, ushort>>();
        public int Money;
        public int BindPt;

        public Reward(int money, int bindPt, params uint[] itemsAndCounts)
        {
            Money = money;
            BindPt = bindPt;
            for (int i = 0; i + 1 < itemsAndCounts.Length; i += 2)
            {
                Items.Add(new KeyValuePair<uint, ushort>(itemsAndCounts[i], (ushort)itemsAndCounts[i + 1]));
            }
        }

        /// <summary>
        /// As RewardItemElem.doDecode reads each: the count, then each item, count and no period.
        /// </summary>
        public void PutItems(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)Items.Count);
            foreach (KeyValuePair<uint, ushort> item in Items)
            {
                DataOut.PutUInt(item.Key);
                DataOut.PutUShort(item.Value);
                DataOut.PutInt(0);
            }
        }
    }

    /// <summary>
    /// A role's progress in the activities: what it recharged (payment is answered unpaid, so nothing), the gold it
    /// spent, the stages it took, its online-time stage and the fresher gift's days.
    /// </summary>
    public partial class ActivityBoard
    {
        /// <summary>
        /// The item the item activity takes in exchange: the seal every new role holds one of.
        /// </summary>
        public const uint ExchangeItem = 40101;
        public static readonly int[] ExchangeCounts = { 1, 3 };
        public static readonly Reward[] ExchangeRewards = { new Reward(100, 0), new Reward(300, 0) };
        public static readonly int[] ChargeTargets = { 100, 500 };
        public static readonly Reward[] ChargeRewards = { new Reward(500, 0), new Reward(0, 50) };
        public static readonly int[] SpendTargets = { 100, 1000 };
        public static readonly Reward[] SpendRewards = { new Reward(0, 10, 31020, 1), new Reward(200, 20) };
        /// <summary>
        /// The seconds online each online-time stage (1-based) needs, counted from the later of the login and
        /// the last stage taken.
        /// </summary>
        public static readonly uint[] OnlineSeconds = { 60, 300 };
        public static readonly Reward[] OnlineRewards = { new Reward(50, 0), new Reward(0, 10, 31020, 1) };
        public static readonly int[] MedalSpendTargets = { 50, 500 };
        public static readonly int[][] MedalSpendMedals = { new int[] { 1 }, new int[] { 2 } };
        public static readonly int[] MedalBuyCounts = { 1, 5 };

        private readonly HashSet<int> m_Taken = new HashSet<int>();
        private ushort m_nOnlineStage = 1;
        private DateTime m_StageStart = DateTime.MinValue;

        /// <summary>
        /// Gold the role has spent (World.ChangeMoney counts it).
        /// </summary>
        public int Spent;
        /// <summary>
        /// Goods the role bought in the mall (AddMedalBought counts them), for the medal package.
        /// </summary>
        public int Bought;
        public int Charged;

        public bool Taken(byte type, int level)
        {
            return m_Taken.Contains(type * 256 + level);
        }

        public void Take(byte type, int level)
        {
            m_Taken.Add(type * 256 + level);
        }

        public ushort OnlineStage
        {
            get { return m_nOnlineStage; }
        }

        /// <summary>
        /// The seconds the current online stage still needs.
        /// </summary>
        public uint OnlineRemain(DateTime online, DateTime now)
        {
            if (m_nOnlineStage == 0)
            {
                return 0;
            }
            DateTime start = online > m_StageStart ? online : m_StageStart;
            double left = OnlineSeconds[m_nOnlineStage - 1] - (now - start).TotalSeconds;
            return left > 0 ? (uint)Math.Ceiling(left) : 0;
        }

        /// <summary>
        /// The current stage taken; the next one starts counting now (0 when none is left).
        /// </summary>
        public void NextOnlineStage(DateTime now)
        {
            m_nOnlineStage = (ushort)(m_nOnlineStage < OnlineSeconds.Length ? m_nOnlineStage + 1 : 0);
            m_StageStart = now;
        }
    }

    public partial class World
    {
        /// <summary>
        /// The world's one lock, for the state each area keeps in its roles.
        /// </summary>
        public object Lock
        {
            get { return m_Lock; }
        }
    }

    public partial class Session
    {
        /// <summary>
        /// When this connection came: its role's online time counts from here.
        /// </summary>
        private readonly DateTime m_OnlineSince = DateTime.Now;

        static partial void AddActivityRequests()
        {
            AddActivityCenterRequests();
            AddFresherRequests();
            AddActivenessRequests();
            AddQuestRequests();
            AddLuckDrawRequests();
            AddRedEnvelopeRequests();
            AddMedalRequests();
            AddGuideRequests();
        }

        static partial void AddFresherRequests();
        static partial void AddActivenessRequests();
        static partial void AddQuestRequests();
        static partial void AddLuckDrawRequests();
        static partial void AddRedEnvelopeRequests();
        static partial void AddMedalRequests();
        static partial void AddGuideRequests();

        private static void AddActivityCenterRequests()
        {
            Add(GameMsgType.MSG_C2S_GetCumulativeRechargeReward, () => new GameMsg_C2S_Level(GameMsgType.MSG_C2S_GetCumulativeRechargeReward), (s, m) => s.OnGetChargeReward(((GameMsg_C2S_Level)m).m_nLevel));
            Add(GameMsgType.MSG_C2S_GetCumulativeSpendReward, () => new GameMsg_C2S_Level(GameMsgType.MSG_C2S_GetCumulativeSpendReward), (s, m) => s.OnGetSpendReward(((GameMsg_C2S_Level)m).m_nLevel));
            Add(GameMsgType.MSG_C2S_ExchangeItem, () => new GameMsg_C2S_Level(GameMsgType.MSG_C2S_ExchangeItem), (s, m) => s.OnExchangeItem(((GameMsg_C2S_Level)m).m_nLevel));
            Add(GameMsgType.MSG_C2S_GetOnlineReward, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetOnlineReward), (s, m) => s.OnGetOnlineReward());
            Add(GameMsgType.MSG_C2S_GetCumulativeSpendForMedalReward, () => new GameMsg_C2S_Level(GameMsgType.MSG_C2S_GetCumulativeSpendForMedalReward), (s, m) => s.OnGetSpendForMedalReward(((GameMsg_C2S_Level)m).m_nLevel));
            Add(GameMsgType.MSG_C2S_RequestBuyItemGotMedalReward, () => new GameMsg_C2S_Level(GameMsgType.MSG_C2S_RequestBuyItemGotMedalReward), (s, m) => s.OnGetBuyItemMedalReward(((GameMsg_C2S_Level)m).m_nLevel));
        }

        /// <summary>
        /// The activities as the role stands in them.
        /// </summary>
        private void OnGetAllActivitiesInfo()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            NetWriteBuffer body = new NetWriteBuffer();
            lock (m_World.Lock)
            {
                WriteFresherGift(body, role);
                WriteActivities(body, role.Activity, DateTime.Now);
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, body));
        }

        private static void PutCommon(NetWriteBuffer DataOut, byte type, bool hot, int weight, string picture)
        {
            DataOut.PutByte(type);
            DataOut.PutBool(hot);
            DataOut.PutInt(weight);
            DataOut.PutPerfixString(hot ? "activity_hot" : string.Empty);
            DataOut.PutPerfixString(picture);
        }

        private static uint Seconds(DateTime time)
        {
            return (uint)(time - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        /// <summary>
        /// Each record in the order GameMsg_S2C_GetAllActivitiesInfoSuc reads them.
        /// </summary>
        private void WriteActivities(NetWriteBuffer DataOut, ActivityBoard board, DateTime now)
        {
            uint start = Seconds(now.Date.AddDays(-1));
            uint end = Seconds(now.Date.AddDays(7));

            PutCommon(DataOut, ActivityType.Charge, false, 50, "activity_charge");
            DataOut.PutUInt(start);
            DataOut.PutUInt(end);
            DataOut.PutPerfixString("Recharge gifts");
            DataOut.PutPerfixString("Recharge points in the week for gifts.");
            DataOut.PutInt(board.Charged);
            DataOut.PutUShort((ushort)ActivityBoard.ChargeTargets.Length);
            for (int i = 0; i < ActivityBoard.ChargeTargets.Length; ++i)
            {
                DataOut.PutInt(ActivityBoard.ChargeTargets[i]);
                DataOut.PutBool(board.Taken(ActivityType.Charge, i));
            }

            PutCommon(DataOut, ActivityType.ItemReward, true, 90, "activity_item");
            DataOut.PutUInt(start);
            DataOut.PutUInt(end);
            DataOut.PutPerfixString("Seal exchange");
            DataOut.PutPerfixString("Hand in Starlight Seals for gold.");
            DataOut.PutUInt(ActivityBoard.ExchangeItem);
            DataOut.PutInt(0);
            DataOut.PutUShort((ushort)ActivityBoard.ExchangeCounts.Length);
            foreach (int count in ActivityBoard.ExchangeCounts)
            {
                DataOut.PutInt(count);
            }

            PutCommon(DataOut, ActivityType.PlainText, false, 10, "activity_text");
            DataOut.PutPerfixString("Dance week");
            DataOut.PutPerfixString("Every match this week gives more experience.");
            DataOut.PutUShort(1);
            DataOut.PutPerfixString("The week's best dancer");
            new Reward(0, 0, 10202, 1).PutItems(DataOut);
            DataOut.PutInt(1000);

            PutCommon(DataOut, ActivityType.HourlyOnline, false, 20, "activity_hourly");
            DataOut.PutPerfixString("Lunch and dinner online");
            DataOut.PutPerfixString("Be online in these hours for a gift.");
            DataOut.PutUShort(2);
            DataOut.PutPerfixString("12:00-13:00");
            new Reward(0, 0).PutItems(DataOut);
            DataOut.PutInt(50);
            DataOut.PutPerfixString("19:00-20:00");
            new Reward(0, 0).PutItems(DataOut);
            DataOut.PutInt(80);

            PutCommon(DataOut, ActivityType.OnLineTime, false, 70, "activity_online");
            DataOut.PutUInt(start);
            DataOut.PutUInt(end);
            DataOut.PutPerfixString("Online time");
            DataOut.PutPerfixString("Stay online for a gift at each stage.");
            DataOut.PutUShort(board.OnlineStage);
            DataOut.PutUInt(board.OnlineRemain(m_OnlineSince, now));
            DataOut.PutUShort((ushort)ActivityBoard.OnlineSeconds.Length);
            for (int i = 0; i < ActivityBoard.OnlineSeconds.Length; ++i)
            {
                DataOut.PutUShort((ushort)(i + 1));
                DataOut.PutUInt(ActivityBoard.OnlineSeconds[i]);
                ActivityBoard.OnlineRewards[i].PutItems(DataOut);
                DataOut.PutInt(ActivityBoard.OnlineRewards[i].Money);
                DataOut.PutBool(board.OnlineStage == 0 || board.OnlineStage > i + 1);
            }

            PutCommon(DataOut, ActivityType.Proprietary, false, 5, "activity_own");
            DataOut.PutBool(false);
            DataOut.PutPerfixString("Dancer's pack");
            DataOut.PutPerfixString("Owners of the dancer's pack get a Star Tee.");
            new Reward(0, 0, 10202, 1).PutItems(DataOut);
            DataOut.PutUInt(0);
            DataOut.PutBool(true);

            PutCommon(DataOut, ActivityType.SpendReward, false, 60, "activity_spend");
            DataOut.PutByte(1);
            DataOut.PutUInt(start);
            DataOut.PutUInt(end);
            DataOut.PutPerfixString("Spending gifts");
            DataOut.PutPerfixString("Spend gold in the week for gifts.");
            DataOut.PutInt(board.Spent);
            DataOut.PutUShort((ushort)ActivityBoard.SpendTargets.Length);
            for (int i = 0; i < ActivityBoard.SpendTargets.Length; ++i)
            {
                Reward reward = ActivityBoard.SpendRewards[i];
                DataOut.PutByte((byte)i);
                DataOut.PutInt(ActivityBoard.SpendTargets[i]);
                reward.PutItems(DataOut);
                DataOut.PutInt(reward.Money);
                DataOut.PutInt(reward.BindPt);
                DataOut.PutBool(board.Taken(ActivityType.SpendReward, i));
            }

            PutCommon(DataOut, ActivityType.MallShare, false, 30, "activity_share");
            DataOut.PutBool(true);
            DataOut.PutBool(false);
            DataOut.PutPerfixString("Share your look");
            DataOut.PutPerfixString("Share a photo from the mall for a gift.");
            DataOut.PutPerfixString("Share");

            PutCommon(DataOut, ActivityType.StudioShare, false, 3, "activity_studio");
            DataOut.PutBool(true);
            DataOut.PutBool(false);
            DataOut.PutPerfixString("Studio pictures");
            DataOut.PutPerfixString("Share a picture taken in your studio for a gift.");
            DataOut.PutPerfixString("Share");

            PutCommon(DataOut, ActivityType.MedalUseMoney, false, 40, "activity_medal");
            DataOut.PutUInt(start);
            DataOut.PutUInt(end);
            DataOut.PutPerfixString("Medals for spending");
            DataOut.PutPerfixString("Spend gold for a medal.");
            DataOut.PutInt(board.Spent);
            DataOut.PutUShort((ushort)ActivityBoard.MedalSpendTargets.Length);
            for (int i = 0; i < ActivityBoard.MedalSpendTargets.Length; ++i)
            {
                DataOut.PutByte((byte)i);
                DataOut.PutInt(ActivityBoard.MedalSpendTargets[i]);
                DataOut.PutUShort((ushort)ActivityBoard.MedalSpendMedals[i].Length);
                foreach (int medal in ActivityBoard.MedalSpendMedals[i])
                {
                    DataOut.PutInt(medal);
                }
                DataOut.PutBool(board.Taken(ActivityType.MedalUseMoney, i));
            }

            PutCommon(DataOut, ActivityType.MedalBuyPackage, false, 35, "activity_medalbuy");
            DataOut.PutUInt(start);
            DataOut.PutUInt(end);
            DataOut.PutPerfixString("Medals for buying");
            DataOut.PutPerfixString("Buy goods in the mall for a medal.");
            DataOut.PutUShort((ushort)ActivityBoard.MedalBuyCounts.Length);
            for (int i = 0; i < ActivityBoard.MedalBuyCounts.Length; ++i)
            {
                DataOut.PutInt(ActivityBoard.MedalBuyCounts[i]);
                DataOut.PutInt(board.Bought);
                DataOut.PutBool(board.Taken(ActivityType.MedalBuyPackage, i));
            }

            PutCommon(DataOut, ActivityType.RedEnvelope, false, 2, "activity_envelope");
        }

        /// <summary>
        /// Gives the reward: its items into the bag (one batch refresh), then its gold and bound points.
        /// </summary>
        public void GiveReward(Reward reward)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            if (reward.Items.Count > 0)
            {
                GameMsg_S2C_BatchRefreshItem refresh = new GameMsg_S2C_BatchRefreshItem();
                lock (m_World.Lock)
                {
                    foreach (KeyValuePair<uint, ushort> item in reward.Items)
                    {
                        refresh.m_Items.Add(AddItem(role, item.Key, item.Value));
                    }
                }
                Send(refresh);
            }
            if (reward.Money > 0)
            {
                ChangeMoney(Money_Type.GoldCoin, reward.Money);
            }
            if (reward.BindPt > 0)
            {
                ChangeMoney(Money_Type.MBbind, reward.BindPt);
            }
        }

        /// <summary>
        /// Adds items of a type to the role's bag: a cloth (class 1 in ItemData.txt) to a free slot of the cloth
        /// column, anything else onto its stack in the expendable column, or a free slot there. Returns the slot.
        /// </summary>
        private static RoleItem AddItem(Role role, uint type, ushort count)
        {
            bool cloth = s_ItemClasses.ContainsKey(type) && s_ItemClasses[type] == 1;
            ushort column = (ushort)(cloth ? Item_Column.ItemBagColumn_ClothCapsule : Item_Column.ItemBagColumn_Expandable);
            RoleItem stack = cloth ? null : role.Items.Find(item => item.Column == column && item.Type == type);
            if (stack != null)
            {
                stack.Count += count;
                return stack;
            }
            ushort free = 0;
            while (role.Items.Exists(item => item.Column == column && item.Index == free))
            {
                ++free;
            }
            stack = new RoleItem { Column = column, Index = free, Type = type, Count = count, IsEquip = cloth };
            role.Items.Add(stack);
            return stack;
        }

        /// <summary>
        /// Takes count items of the type from the role's bag; false, and nothing taken, where it holds fewer.
        /// The slots changed are added to changed.
        /// </summary>
        private static bool TakeItems(Role role, uint type, int count, List<RoleItem> changed)
        {
            int held = 0;
            foreach (RoleItem item in role.Items)
            {
                if (item.Type == type && item.Column != (ushort)Item_Column.ItemPlayerColumn_ClothCapsule)
                {
                    held += item.Count;
                }
            }
            if (held < count)
            {
                return false;
            }
            foreach (RoleItem item in role.Items.ToArray())
            {
                if (count == 0 || item.Type != type || item.Column == (ushort)Item_Column.ItemPlayerColumn_ClothCapsule)
                {
                    continue;
                }
                int used = Math.Min(count, (int)item.Count);
                item.Count -= (ushort)used;
                count -= used;
                if (item.Count == 0)
                {
                    role.Items.Remove(item);
                    changed.Add(new RoleItem { Column = item.Column, Index = item.Index });
                }
                else
                {
                    changed.Add(item);
                }
            }
            return true;
        }

        private static readonly Dictionary<uint, int> s_ItemClasses = ItemClasses();

        private static Dictionary<uint, int> ItemClasses()
        {
            Dictionary<uint, int> classes = new Dictionary<uint, int>();
            foreach (string[] row in Tables.Rows("ItemData.txt"))
            {
                classes[uint.Parse(row[0])] = int.Parse(row[5]);
            }
            return classes;
        }

        /// <summary>
        /// A stage taken once: null and marked taken where met, else the reason it is refused.
        /// </summary>
        private string TakeStage(byte type, int level, int count, bool met)
        {
            Role role = Role;
            if (role == null || level < 0 || level >= count)
            {
                return "There is no such reward.";
            }
            lock (m_World.Lock)
            {
                if (role.Activity.Taken(type, level))
                {
                    return "You have taken this reward.";
                }
                if (!met)
                {
                    return "You have not reached this stage yet.";
                }
                role.Activity.Take(type, level);
                return null;
            }
        }

        private void OnGetChargeReward(byte level)
        {
            ActivityBoard board = Role == null ? null : Role.Activity;
            bool met = board != null && level < ActivityBoard.ChargeTargets.Length && board.Charged >= ActivityBoard.ChargeTargets[level];
            string error = TakeStage(ActivityType.Charge, level, ActivityBoard.ChargeTargets.Length, met);
            if (error != null)
            {
                Send(new GameMsg_S2C_Error(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardFail, error));
                return;
            }
            Send(new GameMsg_S2C_Level(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc, level, false));
            GiveReward(ActivityBoard.ChargeRewards[level]);
        }

        private void OnGetSpendReward(byte level)
        {
            ActivityBoard board = Role == null ? null : Role.Activity;
            bool met = board != null && level < ActivityBoard.SpendTargets.Length && board.Spent >= ActivityBoard.SpendTargets[level];
            string error = TakeStage(ActivityType.SpendReward, level, ActivityBoard.SpendTargets.Length, met);
            if (error != null)
            {
                Send(new GameMsg_S2C_Error(GameMsgType.MSG_S2C_GetCumulativeSpendRewardFail, error));
                return;
            }
            Send(new GameMsg_S2C_Level(GameMsgType.MSG_S2C_GetCumulativeSpendRewardSuc, level, false));
            GiveReward(ActivityBoard.SpendRewards[level]);
        }

        /// <summary>
        /// The stage's count of the activity's item is handed in for its reward, as often as the role holds them.
        /// </summary>
        private void OnExchangeItem(byte level)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            List<RoleItem> changed = new List<RoleItem>();
            bool done;
            lock (m_World.Lock)
            {
                done = level < ActivityBoard.ExchangeCounts.Length && TakeItems(role, ActivityBoard.ExchangeItem, ActivityBoard.ExchangeCounts[level], changed);
            }
            if (!done)
            {
                Send(new GameMsg_S2C_Error(GameMsgType.MSG_S2C_ExchangeItemFail, "You do not hold enough of the item."));
                return;
            }
            GameMsg_S2C_BatchRefreshItem refresh = new GameMsg_S2C_BatchRefreshItem();
            refresh.m_Items.AddRange(changed);
            Send(refresh);
            Send(new GameMsg_S2C_NoBody(GameMsgType.MSG_S2C_ExchangeItemSuc));
            GiveReward(ActivityBoard.ExchangeRewards[level]);
        }

        /// <summary>
        /// The current online-time stage, once its time is over; refused with the tips key OnLineTime_NotYet before.
        /// </summary>
        private void OnGetOnlineReward()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            GameMsg_S2C_GetOnlineRewardSuc suc = new GameMsg_S2C_GetOnlineRewardSuc();
            DateTime now = DateTime.Now;
            lock (m_World.Lock)
            {
                ActivityBoard board = role.Activity;
                if (board.OnlineStage == 0 || board.OnlineRemain(m_OnlineSince, now) > 0)
                {
                    suc = null;
                }
                else
                {
                    suc.m_nIndex = board.OnlineStage;
                    board.NextOnlineStage(now);
                    suc.m_nNextIndex = board.OnlineStage;
                    suc.m_nRemain = board.OnlineRemain(m_OnlineSince, now);
                }
            }
            if (suc == null)
            {
                Send(new GameMsg_S2C_Error(GameMsgType.MSG_S2C_GetOnlineRewardFail, "OnLineTime_NotYet"));
                return;
            }
            Send(suc);
            GiveReward(ActivityBoard.OnlineRewards[suc.m_nIndex - 1]);
        }

        private void OnGetSpendForMedalReward(byte level)
        {
            ActivityBoard board = Role == null ? null : Role.Activity;
            bool met = board != null && level < ActivityBoard.MedalSpendTargets.Length && board.Spent >= ActivityBoard.MedalSpendTargets[level];
            string error = TakeStage(ActivityType.MedalUseMoney, level, ActivityBoard.MedalSpendTargets.Length, met);
            if (error != null)
            {
                Send(new GameMsg_S2C_Error(GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardFail, error));
                return;
            }
            foreach (int medal in ActivityBoard.MedalSpendMedals[level])
            {
                AddMedal(medal);
            }
            Send(new GameMsg_S2C_Level(GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardSuc, level, true));
        }

        /// <summary>
        /// Goods the role bought in the mall, told against each stage of the medal package.
        /// </summary>
        private void AddMedalBought(Role role, int count)
        {
            lock (m_World.Lock)
            {
                role.Activity.Bought += count;
            }
            for (int i = 0; i < ActivityBoard.MedalBuyCounts.Length; ++i)
            {
                Reply reply = new Reply(GameMsgType.MSG_S2C_UpdateBuyItemGotMedalCurrentCount);
                reply.Body.PutInt(i);
                reply.Body.PutInt(role.Activity.Bought);
                Send(reply);
            }
        }

        private void OnGetBuyItemMedalReward(byte index)
        {
            ActivityBoard board = Role == null ? null : Role.Activity;
            bool met = board != null && index < ActivityBoard.MedalBuyCounts.Length && board.Bought >= ActivityBoard.MedalBuyCounts[index];
            string error = TakeStage(ActivityType.MedalBuyPackage, index, ActivityBoard.MedalBuyCounts.Length, met);
            if (error != null)
            {
                Send(new GameMsg_S2C_Error(GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardFail, error));
                return;
            }
            AddMedal(3);
            Send(new GameMsg_S2C_Level(GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardSuc, index, true));
        }
    }
}
