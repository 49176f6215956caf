// Stand-in of the game server: recharge and VIP. A recharge goes to the payment stand-in (the platform SDK's
// stand-in, stubs/Engine/Platform), which answers unpaid, so no money is added; only a test's own call makes it
// pay, and then the platform's billing tells this server (World.PaymentNotice). The offers are
// res/Data/RechargeRule.txt (the first recharge has its own, and the gift of res/Data/FirstRechargeGift.txt);
// the role's VIP state, its levels (res/Data/VipPrivilege.txt) and cards (res/Data/VipCard.txt) and its
// cumulative recharge (res/Data/RechargeReward.txt: the targets) are kept here.
using System;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Role
    {
        public ushort VipLevel;
        public int VipExp;
        /// <summary>
        /// When the VIP ends (MinValue: never a VIP), and the day its growth was last taken.
        /// </summary>
        public DateTime VipExpires = DateTime.MinValue;
        public DateTime VipGrowthTaken = DateTime.MinValue;
        /// <summary>
        /// The points recharged in all, and the cumulative recharge targets whose rewards were taken.
        /// </summary>
        public int Recharged;
        public readonly List<int> RechargeRewardsTaken = new List<int>();
        /// <summary>
        /// The handbook states the role set: costume id (shifted 8) with the state (1 like, 2 dislike, 3 collect).
        /// </summary>
        public readonly HashSet<ulong> CostumeStates = new HashSet<ulong>();

        /// <summary>
        /// The VIP as a role's entries carry it: in force, and its level.
        /// </summary>
        public void PutVip(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(VipExpires > DateTime.Now);
            DataOut.PutUShort(VipLevel);
        }
    }

    /// <summary>
    /// A recharge offer: a recharge of points in the range [Lower, Upper] (Upper -1: no end) gets Ratio% and
    /// Quota more bound points and gold.
    /// </summary>
    public class RechargeRule
    {
        public bool First;
        public int[] Values = new int[6];

        public bool Holds(int points)
        {
            return points >= Values[0] && (Values[1] < 0 || points <= Values[1]);
        }

        public int BindPoints(int points)
        {
            return Values[2] > 0 || Values[3] > 0 ? points * Values[2] / 100 + Values[3] : 0;
        }

        public int Gold(int points)
        {
            return Values[4] > 0 || Values[5] > 0 ? points * Values[4] / 100 + Values[5] : 0;
        }

        /// <summary>
        /// As the client's ChargeRuleInfo.doDecode reads it.
        /// </summary>
        public void Encode(NetWriteBuffer DataOut)
        {
            foreach (int value in Values)
            {
                DataOut.PutInt(value);
            }
        }
    }

    /// <summary>
    /// A VIP level: the growth it needs, the bound points and items of each day, its privileges and what
    /// reaching it gives (gold, items).
    /// </summary>
    public class VipPrivilege
    {
        public ushort Level;
        public int Exp;
        public int DailyBindPoints;
        public uint[][] DailyItems;
        public ushort ExpRateBonus;
        public int NameColor;
        public bool CanKick;
        public ushort MaxFriends;
        public ushort BuyVitCount;
        public int Money;
        public uint[][] Items;

        /// <summary>
        /// As the client's CVIPPrivilegeInfo.DoDecode reads it.
        /// </summary>
        public void Encode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(Level);
            DataOut.PutInt(Exp);
            DataOut.PutInt(DailyBindPoints);
            World.PutRewards(DataOut, DailyItems);
            DataOut.PutBool(false);
            DataOut.PutUShort(ExpRateBonus);
            DataOut.PutInt(NameColor);
            DataOut.PutBool(CanKick);
            DataOut.PutBool(false);
            DataOut.PutBool(false);
            DataOut.PutPerfixString(string.Empty);
            DataOut.PutBool(false);
            DataOut.PutBool(false);
            DataOut.PutUShort(MaxFriends);
            DataOut.PutUShort(BuyVitCount);
            DataOut.PutUShort(0);
            DataOut.PutInt(Money);
            World.PutRewards(DataOut, Items);
        }
    }

    public partial class World
    {
        /// <summary>
        /// The growth a VIP takes each day, and the growth of each point recharged.
        /// </summary>
        public const int DailyGrowth = 10;
        public const ushort ExpBonusRate = 1;

        public static readonly List<RechargeRule> RechargeRules = new List<RechargeRule>();
        public static readonly uint[][] FirstRechargeGift = ItemRows("FirstRechargeGift.txt", 0);
        public static readonly List<VipPrivilege> VipPrivileges = new List<VipPrivilege>();
        private static readonly Dictionary<uint, int> s_VipCardDays = new Dictionary<uint, int>();

        static World()
        {
            foreach (string[] row in Tables.Rows("RechargeRule.txt"))
            {
                RechargeRule rule = new RechargeRule { First = row[0] == "1" };
                for (int i = 0; i < rule.Values.Length; ++i)
                {
                    rule.Values[i] = int.Parse(row[1 + i]);
                }
                RechargeRules.Add(rule);
            }
            foreach (string[] row in Tables.Rows("VipPrivilege.txt"))
            {
                VipPrivileges.Add(new VipPrivilege
                {
                    Level = ushort.Parse(row[0]), Exp = int.Parse(row[1]), DailyBindPoints = int.Parse(row[2]), DailyItems = ItemList(row[3]),
                    ExpRateBonus = ushort.Parse(row[4]), NameColor = int.Parse(row[5]), CanKick = row[6] == "1",
                    MaxFriends = ushort.Parse(row[7]), Money = int.Parse(row[8]), Items = ItemList(row[9]), BuyVitCount = ushort.Parse(row[10]),
                });
            }
            foreach (string[] row in Tables.Rows("VipCard.txt"))
            {
                s_VipCardDays[uint.Parse(row[0])] = int.Parse(row[1]);
            }
        }

        /// <summary>
        /// Items written "id:count|id:count" (empty: none).
        /// </summary>
        private static uint[][] ItemList(string text)
        {
            List<uint[]> items = new List<uint[]>();
            foreach (string item in text.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = item.Split(':');
                items.Add(new uint[] { uint.Parse(kv[0]), uint.Parse(kv[1]) });
            }
            return items.ToArray();
        }

        private static uint[][] ItemRows(string table, int column)
        {
            List<uint[]> items = new List<uint[]>();
            foreach (string[] row in Tables.Rows(table))
            {
                items.Add(new uint[] { uint.Parse(row[column]), uint.Parse(row[column + 1]) });
            }
            return items.ToArray();
        }

        /// <summary>
        /// Items as a list of the client's RewardItemElem (id, count, no time limit).
        /// </summary>
        public static void PutRewards(NetWriteBuffer DataOut, uint[][] items)
        {
            DataOut.PutUShort((ushort)items.Length);
            foreach (uint[] item in items)
            {
                DataOut.PutUInt(item[0]);
                DataOut.PutUShort((ushort)item[1]);
                DataOut.PutInt(0);
            }
        }

        public static List<RechargeRule> Rules(bool first)
        {
            return RechargeRules.FindAll(rule => rule.First == first);
        }

        /// <summary>
        /// The role's VIP as the client's CVIPInfo reads it: in force, level, growth, end (seconds from 1970) and
        /// whether the day's growth waits.
        /// </summary>
        public static void PutVipInfo(NetWriteBuffer DataOut, Role role, DateTime now)
        {
            bool valid = role.VipExpires > now;
            DataOut.PutBool(valid);
            DataOut.PutUShort(role.VipLevel);
            DataOut.PutInt(role.VipExp);
            DataOut.PutLong(role.VipExpires == DateTime.MinValue ? 0 : (long)(role.VipExpires.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
            DataOut.PutBool(valid && role.VipGrowthTaken.Date != now.Date);
        }

        /// <summary>
        /// The VIP levels as VIPData.LoadVIPPrivilege reads them: the highest, the growth a point spent gives
        /// (percent), then each level.
        /// </summary>
        public static void PutVipPrivileges(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(VipPrivileges.Count > 0 ? VipPrivileges[VipPrivileges.Count - 1].Level : (ushort)0);
            DataOut.PutUShort(ExpBonusRate);
            DataOut.PutUShort((ushort)VipPrivileges.Count);
            foreach (VipPrivilege level in VipPrivileges)
            {
                level.Encode(DataOut);
            }
        }

        /// <summary>
        /// Growth added; the level (once a VIP) rises to the highest whose growth is reached. The levels it
        /// rose to, each once.
        /// </summary>
        private List<VipPrivilege> AddVipExpLocked(Role role, int exp)
        {
            role.VipExp += exp;
            List<VipPrivilege> reached = new List<VipPrivilege>();
            if (role.VipExpires == DateTime.MinValue)
            {
                return reached;
            }
            foreach (VipPrivilege level in VipPrivileges)
            {
                if (level.Level > role.VipLevel && (level.Level == 1 || level.Exp <= role.VipExp))
                {
                    role.VipLevel = level.Level;
                    reached.Add(level);
                }
            }
            return reached;
        }

        /// <summary>
        /// What reaching the levels gives: gold and items (into the bag).
        /// </summary>
        private void GiveLevelRewardsLocked(Role role, List<VipPrivilege> reached, List<RoleItem> changed)
        {
            foreach (VipPrivilege level in reached)
            {
                role.Money += (uint)level.Money;
                foreach (uint[] item in level.Items)
                {
                    changed.AddRange(AddItemLocked(role, item[0], (ushort)item[1]));
                }
            }
        }

        /// <summary>
        /// Days of VIP for the card; 0 for an item that is none.
        /// </summary>
        public static int VipCardDays(uint itemID)
        {
            int days;
            return s_VipCardDays.TryGetValue(itemID, out days) ? days : 0;
        }

        /// <summary>
        /// The card's days added to the role's VIP (from now, where it had ended); a first VIP reaches level 1
        /// and the levels its growth reaches. The levels reached; their rewards given.
        /// </summary>
        public List<VipPrivilege> AddVipDays(Role role, int days, DateTime now, List<RoleItem> changed)
        {
            lock (m_Lock)
            {
                role.VipExpires = (role.VipExpires > now ? role.VipExpires : now).AddDays(days);
                List<VipPrivilege> reached = AddVipExpLocked(role, 0);
                GiveLevelRewardsLocked(role, reached, changed);
                return reached;
            }
        }

        /// <summary>
        /// Buys the VIP card with the mall's price of it and adds its days. Null on success; else the tips key
        /// (NotEnoughMoney: too little money).
        /// </summary>
        public string BuyVip(Role role, uint cardID, DateTime now, List<RoleItem> changed, out List<VipPrivilege> reached)
        {
            reached = null;
            MallGoods.Goods goods = Mall.Find(cardID);
            uint points, gold, bindPoints;
            if (VipCardDays(cardID) == 0 || goods == null || !goods.Cost(0, out points, out gold, out bindPoints))
            {
                return "VIP_BuyVIP_NoCard";
            }
            lock (m_Lock)
            {
                if (!PayLocked(role, points, gold, bindPoints))
                {
                    return NotEnoughMoney;
                }
                reached = AddVipDays(role, VipCardDays(cardID), now, changed);
                return null;
            }
        }

        /// <summary>
        /// The day's growth of a VIP, with its level's bound points and items; false where the role is no VIP
        /// or took it today.
        /// </summary>
        public bool TakeVipGrowth(Role role, DateTime now, List<RoleItem> changed, out VipPrivilege level, out List<VipPrivilege> reached)
        {
            level = null;
            reached = null;
            lock (m_Lock)
            {
                if (role.VipExpires <= now || role.VipGrowthTaken.Date == now.Date)
                {
                    return false;
                }
                role.VipGrowthTaken = now;
                level = VipPrivileges.Find(l => l.Level == role.VipLevel);
                reached = AddVipExpLocked(role, DailyGrowth);
                if (level != null)
                {
                    role.PtBind += (uint)level.DailyBindPoints;
                    foreach (uint[] item in level.DailyItems)
                    {
                        changed.AddRange(AddItemLocked(role, item[0], (ushort)item[1]));
                    }
                }
                GiveLevelRewardsLocked(role, reached, changed);
                return true;
            }
        }

        /// <summary>
        /// A recharge paid: the points, the offer's bonus (of the first recharge's offers the first time, with
        /// its gift), growth of one a point. Whether it was the first; the bonus, gift slots and levels reached.
        /// </summary>
        public bool Recharge(Role role, int points, int[] bonus, List<RoleItem> changed, out List<VipPrivilege> reached)
        {
            lock (m_Lock)
            {
                bool first = role.Recharged == 0;
                RechargeRule rule = Rules(first).Find(r => r.Holds(points));
                bonus[0] = rule != null ? rule.BindPoints(points) : 0;
                bonus[1] = rule != null ? rule.Gold(points) : 0;
                role.Pt += (uint)points;
                role.PtTotal += (uint)points;
                role.PtBind += (uint)bonus[0];
                role.Money += (uint)bonus[1];
                role.Recharged += points;
                if (first)
                {
                    foreach (uint[] item in FirstRechargeGift)
                    {
                        changed.AddRange(AddItemLocked(role, item[0], (ushort)item[1]));
                    }
                }
                reached = AddVipExpLocked(role, points * ExpBonusRate);
                GiveLevelRewardsLocked(role, reached, changed);
                return first;
            }
        }

        /// <summary>
        /// The platform's billing notice that a payment of the payment string's account (account_server, as
        /// the client hands it to the platform) was paid: its role gets the points, its dance group a red
        /// envelope. False for no such role.
        /// </summary>
        public bool PaymentNotice(string payment, int points)
        {
            int split = payment.LastIndexOf('_');
            Account account;
            lock (m_Lock)
            {
                m_Accounts.TryGetValue(split > 0 ? payment.Substring(0, split) : payment, out account);
            }
            if (account == null || account.Role == null)
            {
                return false;
            }
            Session session = FindSession(account.Role.RoleID);
            if (session != null)
            {
                session.OnRecharged(account.Role, points);
            }
            else
            {
                Recharge(account.Role, points, new int[2], new List<RoleItem>(), out _);
            }
            RechargeEnvelope(account.Role, points);
            return true;
        }
    }

    public partial class Session
    {
        static partial void AddRechargeRequests()
        {
            Add(GameMsgType.MSG_C2S_GetLongActingRechargeInfo, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetLongActingRechargeInfo), (s, m) => s.OnGetLongActingRechargeInfo());
            // the month card asked for at login: the client reads no reply of it, the stand-in sells none
            Add(GameMsgType.MSG_C2S_RequestMonthCard, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_RequestMonthCard), (s, m) => { });
            Add(GameMsgType.MSG_C2S_GetFirstPaymentRewards, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetFirstPaymentRewards), (s, m) => s.OnGetFirstPaymentRewards());
            Add(GameMsgType.MSG_C2S_RechargeRewardEnable, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_RechargeRewardEnable), (s, m) => s.OnRechargeRewardEnable());
            Add(GameMsgType.MSG_C2S_GetRechargeRewardsRules, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetRechargeRewardsRules), (s, m) => s.OnGetRechargeRewardsRules());
            Add(GameMsgType.MSG_C2S_RequestBuyVip, () => new GameMsg_C2S_UInt(GameMsgType.MSG_C2S_RequestBuyVip), (s, m) => s.OnRequestBuyVip(((GameMsg_C2S_UInt)m).m_nValue));
            Add(GameMsgType.MSG_C2S_GetVIPExpReward, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetVIPExpReward), (s, m) => s.OnGetVipExpReward());
            // where the VIP window was opened from: the stand-in gives no extra VIP rewards for it
            Add(GameMsgType.MSG_C2S_SendOpenVipFrom, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_SendOpenVipFrom), (s, m) => { });
        }

        /// <summary>
        /// The role's cumulative recharge and each target of res/Data/RechargeReward.txt, taken or not.
        /// </summary>
        private void OnGetLongActingRechargeInfo()
        {
            if (Role == null)
            {
                return;
            }
            GameMsg_S2C_GetLongActingRechargeInfo reply = new GameMsg_S2C_GetLongActingRechargeInfo();
            reply.m_nTotal = Role.Recharged;
            foreach (string[] row in Tables.Rows("RechargeReward.txt"))
            {
                int target = int.Parse(row[0]);
                reply.m_Targets.Add(new KeyValuePair<int, bool>(target, Role.RechargeRewardsTaken.Contains(target)));
            }
            Send(reply);
        }

        private static void PutRules(NetWriteBuffer DataOut, bool first)
        {
            List<RechargeRule> rules = World.Rules(first);
            DataOut.PutUShort((ushort)rules.Count);
            foreach (RechargeRule rule in rules)
            {
                rule.Encode(DataOut);
            }
        }

        /// <summary>
        /// The first recharge's offers and gift.
        /// </summary>
        private void OnGetFirstPaymentRewards()
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes);
            PutRules(reply.Body, true);
            World.PutRewards(reply.Body, World.FirstRechargeGift);
            Send(reply);
        }

        /// <summary>
        /// The offers of a later recharge are open where there are any.
        /// </summary>
        private void OnRechargeRewardEnable()
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_RechargeRewardsEnableSuc);
            reply.Body.PutBool(World.Rules(false).Count > 0);
            Send(reply);
        }

        private void OnGetRechargeRewardsRules()
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_GetRechargeRewardsRulesSuc);
            PutRules(reply.Body, false);
            Send(reply);
        }

        /// <summary>
        /// The role's VIP state now.
        /// </summary>
        private void SendVipInfo(Role role)
        {
            Reply info = new Reply(GameMsgType.MSG_S2C_UpdateVIPInfo);
            World.PutVipInfo(info.Body, role, DateTime.Now);
            Send(info);
        }

        /// <summary>
        /// The VIP levels reached (the client shows each one's reward) and the slots and money changed.
        /// </summary>
        private void SendVipChanges(Role role, List<VipPrivilege> reached, List<RoleItem> changed, uint money, uint ptBind)
        {
            SendVipInfo(role);
            foreach (VipPrivilege level in reached ?? new List<VipPrivilege>())
            {
                Reply up = new Reply(GameMsgType.MSG_S2C_LevelUpReward);
                up.Body.PutUShort(level.Level);
                Send(up);
            }
            SendMoneyChanges(role, money, role.Pt, ptBind);
            SendItems(changed);
        }

        /// <summary>
        /// A VIP card bought with the mall's price: the VIP state and the buy's result; too little money fails
        /// with its tip.
        /// </summary>
        private void OnRequestBuyVip(uint cardID)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            uint money = role.Money, pt = role.Pt, ptBind = role.PtBind;
            List<RoleItem> changed = new List<RoleItem>();
            List<VipPrivilege> reached;
            string error = m_World.BuyVip(role, cardID, DateTime.Now, changed, out reached);
            Reply reply = new Reply(GameMsgType.MSG_S2C_RequestBuyVipRes);
            reply.Body.PutByte((byte)(error == null ? 0 : 1));
            reply.Body.PutPerfixString(error == World.NotEnoughMoney ? "VIP_BuyVIP_NotEnoughMoney" : error ?? string.Empty);
            if (error == null)
            {
                Log.Write(m_strPeer + ": " + role.Name + " bought VIP card " + cardID + ", VIP " + role.VipLevel);
                SendMoneyChanges(role, role.Money, pt, role.PtBind);
                SendVipChanges(role, reached, changed, money, ptBind);
            }
            Send(reply);
        }

        /// <summary>
        /// The day's growth of a VIP; one not a VIP, or who took it today, is refused (and told its state).
        /// </summary>
        private void OnGetVipExpReward()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            uint money = role.Money, ptBind = role.PtBind;
            List<RoleItem> changed = new List<RoleItem>();
            VipPrivilege level;
            List<VipPrivilege> reached;
            if (!m_World.TakeVipGrowth(role, DateTime.Now, changed, out level, out reached))
            {
                Log.Write(m_strPeer + ": " + role.Name + " may not take VIP growth now");
                SendVipInfo(role);
                return;
            }
            Reply reply = new Reply(GameMsgType.MSG_S2C_GetVIPExpRewardSuc);
            reply.Body.PutInt(World.DailyGrowth);
            World.PutRewards(reply.Body, level != null ? level.DailyItems : new uint[0][]);
            reply.Body.PutInt(level != null ? level.DailyBindPoints : 0);
            Send(reply);
            SendVipChanges(role, reached, changed, money, ptBind);
        }

        /// <summary>
        /// A recharge paid for this session's role: the points and bonus, the first recharge's gift and its
        /// state, the VIP's growth.
        /// </summary>
        public void OnRecharged(Role role, int points)
        {
            uint money = role.Money, pt = role.Pt, ptBind = role.PtBind;
            int[] bonus = new int[2];
            List<RoleItem> changed = new List<RoleItem>();
            List<VipPrivilege> reached;
            bool first = m_World.Recharge(role, points, bonus, changed, out reached);
            Log.Write(m_strPeer + ": " + role.Name + " recharged " + points + " points");
            SendMoneyChanges(role, role.Money, pt, role.PtBind);
            if (first)
            {
                Reply gift = new Reply(GameMsgType.MSG_S2C_GetFirstReChargeGift);
                gift.Body.PutInt(bonus[1]);
                World.PutRewards(gift.Body, World.FirstRechargeGift);
                gift.Body.PutInt(bonus[0]);
                Send(gift);
                GameMsg_S2C_SyncFirstRechargeGiftState state = new GameMsg_S2C_SyncFirstRechargeGiftState();
                state.m_bOpen = false;
                Send(state);
            }
            SendVipChanges(role, reached, changed, money, ptBind);
        }
    }
}
