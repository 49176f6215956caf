// Stand-in of the game server: the luck draw's wheel (res/Data/LuckDraw.txt), paid with Luck Cards from the role's bag
// or the day's free draw, its prizes given and recorded, the Luck Coins each draw gives and their exchange
// (res/Data/LuckExchange.txt).
using System;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Role
    {
        public readonly LuckDrawBoard LuckDraw = new LuckDrawBoard();
    }

    /// <summary>
    /// A role's draws: all it ever made, and the day of its last free draw.
    /// </summary>
    public class LuckDrawBoard
    {
        public uint Draws;
        public DateTime FreeDay = DateTime.MinValue;

        public byte FreeChance(DateTime now)
        {
            return (byte)(FreeDay == now.Date ? 0 : 1);
        }
    }

    /// <summary>
    /// A cell of the wheel: an item (Id, Count) or money (Money, Count), with its colour and weight.
    /// </summary>
    public class LuckPrize
    {
        public int Index;
        public ELuckDrawPrizeType Kind;
        public ELuckDrawItemType Colour;
        public uint Id;
        public Money_Type Money;
        public uint Count;
        public int Weight;

        /// <summary>
        /// As LuckDrawPrizeBase.CreatePrize reads it.
        /// </summary>
        public void Encode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)Kind);
            DataOut.PutByte((byte)Colour);
            if (Kind == ELuckDrawPrizeType.Item)
            {
                DataOut.PutUInt(Id);
                DataOut.PutUShort((ushort)Count);
                DataOut.PutInt(0);
            }
            else
            {
                DataOut.PutByte((byte)Money);
                DataOut.PutUInt(Count);
            }
        }
    }

    public partial class World
    {
        /// <summary>
        /// The last draws of all roles, newest first: the role's name and its prize.
        /// </summary>
        public readonly List<KeyValuePair<string, LuckPrize>> LuckRecords = new List<KeyValuePair<string, LuckPrize>>();
    }

    public partial class Session
    {
        public const short LuckDrawVersion = 1;
        public const uint LuckCard = 31101;
        public const uint LuckCoin = 31102;
        private const int LuckRecordCount = 20;

        private static readonly List<LuckPrize> s_LuckPrizes = LuckPrizes();
        private static readonly Random s_LuckRandom = new Random();

        private static List<LuckPrize> LuckPrizes()
        {
            List<LuckPrize> prizes = new List<LuckPrize>();
            foreach (string[] row in Tables.Rows("LuckDraw.txt"))
            {
                LuckPrize prize = new LuckPrize();
                prize.Index = int.Parse(row[0]);
                prize.Kind = (ELuckDrawPrizeType)Enum.Parse(typeof(ELuckDrawPrizeType), row[1]);
                prize.Colour = (ELuckDrawItemType)Enum.Parse(typeof(ELuckDrawItemType), row[2]);
                if (prize.Kind == ELuckDrawPrizeType.Item)
                {
                    prize.Id = uint.Parse(row[3]);
                }
                else
                {
                    prize.Money = (Money_Type)Enum.Parse(typeof(Money_Type), row[3]);
                }
                prize.Count = uint.Parse(row[4]);
                prize.Weight = int.Parse(row[5]);
                prizes.Add(prize);
            }
            return prizes;
        }

        static partial void AddLuckDrawRequests()
        {
            Add(GameMsgType.MSG_C2S_SyncLuckDraw, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_SyncLuckDraw), (s, m) => s.SendLuckDraw());
            Add(GameMsgType.MSG_C2S_DoLuckDraw, () => new GameMsg_C2S_DoLuckDraw(), (s, m) => s.OnDoLuckDraw((GameMsg_C2S_DoLuckDraw)m));
            Add(GameMsgType.MSG_C2S_SyncLuckExchange, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_SyncLuckExchange), (s, m) => s.SendLuckExchange());
            Add(GameMsgType.MSG_C2S_DoLuckExchange, () => new GameMsg_C2S_DoLuckExchange(), (s, m) => s.OnDoLuckExchange(((GameMsg_C2S_DoLuckExchange)m).m_Index));
            Add(GameMsgType.MSG_C2S_RequestRecordList, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_RequestRecordList), (s, m) => s.SendLuckRecords());
            AddMagicArrayRequests();
        }

        static partial void AddMagicArrayRequests();

        /// <summary>
        /// The wheel as GameMsg_S2C_SyncLuckDrawRes reads it: the free draw, the version, the card and coin of a draw,
        /// the prizes, the seconds until the free draw comes back (midnight), the intro; no VIP marks.
        /// </summary>
        private void SendLuckDraw()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            DateTime now = DateTime.Now;
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte(m_World.Locked(() => role.LuckDraw.FreeChance(now)));
            body.PutShort(LuckDrawVersion);
            body.PutUInt(LuckCard);
            body.PutUShort(1);
            body.PutUInt(LuckCoin);
            body.PutUShort(1);
            body.PutUShort((ushort)s_LuckPrizes.Count);
            foreach (LuckPrize prize in s_LuckPrizes)
            {
                prize.Encode(body);
            }
            body.PutUInt((uint)(now.Date.AddDays(1) - now).TotalSeconds);
            body.PutPerfixString(Tables.Tip("LuckDraw_Intro"));
            body.PutBool(false);
            body.PutByte(0);
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SyncLuckDrawRes, body));
        }

        /// <summary>
        /// One draw (the day's free one, else a Luck Card) or ten (ten cards); a draw against an old wheel is answered
        /// with the wheel. Fails with error 1 where the role holds too few cards, 2 for another count.
        /// </summary>
        private void OnDoLuckDraw(GameMsg_C2S_DoLuckDraw request)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            if (request.m_CurVersion != LuckDrawVersion)
            {
                SendLuckDraw();
                return;
            }
            DateTime now = DateTime.Now;
            int count = request.m_LuckCounts;
            byte error = 0;
            byte free;
            List<RoleItem> changed = new List<RoleItem>();
            List<LuckPrize> drawn = new List<LuckPrize>();
            lock (m_World.Lock)
            {
                if (count != 1 && count != 10)
                {
                    error = 2;
                }
                else if (count == 1 && role.LuckDraw.FreeChance(now) > 0)
                {
                    role.LuckDraw.FreeDay = now.Date;
                }
                else if (!TakeItems(role, LuckCard, count, changed))
                {
                    error = 1;
                }
                free = role.LuckDraw.FreeChance(now);
                if (error == 0)
                {
                    role.LuckDraw.Draws += (uint)count;
                    for (int i = 0; i < count; ++i)
                    {
                        LuckPrize prize = PickByWeight(s_LuckPrizes, p => p.Weight);
                        drawn.Add(prize);
                        if (prize.Kind == ELuckDrawPrizeType.Item)
                        {
                            changed.Add(AddItem(role, prize.Id, (ushort)prize.Count));
                        }
                        m_World.LuckRecords.Insert(0, new KeyValuePair<string, LuckPrize>(role.Name, prize));
                    }
                    changed.Add(AddItem(role, LuckCoin, (ushort)count));
                    if (m_World.LuckRecords.Count > LuckRecordCount)
                    {
                        m_World.LuckRecords.RemoveRange(LuckRecordCount, m_World.LuckRecords.Count - LuckRecordCount);
                    }
                }
            }
            if (error != 0)
            {
                NetWriteBuffer fail = new NetWriteBuffer();
                fail.PutByte(free);
                fail.PutByte(error);
                Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_DoLuckDrawFail, fail));
                return;
            }
            GameMsg_S2C_BatchRefreshItem refresh = new GameMsg_S2C_BatchRefreshItem();
            refresh.m_Items.AddRange(changed);
            Send(refresh);
            foreach (LuckPrize prize in drawn)
            {
                if (prize.Kind == ELuckDrawPrizeType.Money)
                {
                    ChangeMoney(prize.Money, (int)prize.Count);
                }
            }
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte(free);
            body.PutUShort((ushort)drawn.Count);
            foreach (LuckPrize prize in drawn)
            {
                body.PutInt(prize.Index);
                prize.Encode(body);
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_DoLuckDrawSuc, body));
        }

        /// <summary>
        /// One of the items, each as often as its weight against the others' (the luck draw's and the magic array's
        /// prizes).
        /// </summary>
        private static T PickByWeight<T>(List<T> items, Func<T, int> weight)
        {
            int total = 0;
            foreach (T item in items)
            {
                total += weight(item);
            }
            int pick;
            lock (s_LuckRandom)
            {
                pick = s_LuckRandom.Next(total);
            }
            foreach (T item in items)
            {
                pick -= weight(item);
                if (pick < 0)
                {
                    return item;
                }
            }
            return items[items.Count - 1];
        }

        /// <summary>
        /// The exchange's coin and goods (index, coins, item) as GameMsg_S2C_SyncLuckExchangeRes reads them.
        /// </summary>
        private void SendLuckExchange()
        {
            NetWriteBuffer body = new NetWriteBuffer();
            List<string[]> rows = new List<string[]>(Tables.Rows("LuckExchange.txt"));
            body.PutUInt(LuckCoin);
            body.PutUShort((ushort)rows.Count);
            foreach (string[] row in rows)
            {
                body.PutInt(int.Parse(row[0]));
                body.PutUInt(uint.Parse(row[1]));
                body.PutUInt(uint.Parse(row[2]));
                body.PutUShort(ushort.Parse(row[3]));
                body.PutInt(0);
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SyncLuckExchangeRes, body));
        }

        /// <summary>
        /// The goods of the exchange's index for its Luck Coins; refused with the reason where the role holds too few.
        /// </summary>
        private void OnDoLuckExchange(int index)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            string[] goods = new List<string[]>(Tables.Rows("LuckExchange.txt")).Find(row => int.Parse(row[0]) == index);
            List<RoleItem> changed = new List<RoleItem>();
            string error = null;
            lock (m_World.Lock)
            {
                if (goods == null)
                {
                    error = "There are no such goods.";
                }
                else if (!TakeItems(role, LuckCoin, int.Parse(goods[1]), changed))
                {
                    error = "You hold too few Luck Coins.";
                }
                else
                {
                    changed.Add(AddItem(role, uint.Parse(goods[2]), ushort.Parse(goods[3])));
                }
            }
            if (error != null)
            {
                Send(new GameMsg_S2C_Error(GameMsgType.MSG_S2C_DoLuckExchangeFail, error));
                return;
            }
            GameMsg_S2C_BatchRefreshItem refresh = new GameMsg_S2C_BatchRefreshItem();
            refresh.m_Items.AddRange(changed);
            Send(refresh);
            Send(new GameMsg_S2C_NoBody(GameMsgType.MSG_S2C_DoLuckExchangeSuc));
        }

        /// <summary>
        /// The last draws of all roles (no VIP level), as LuckDrawRecordInfo reads them.
        /// </summary>
        private void SendLuckRecords()
        {
            NetWriteBuffer body = new NetWriteBuffer();
            lock (m_World.Lock)
            {
                body.PutUShort((ushort)m_World.LuckRecords.Count);
                foreach (KeyValuePair<string, LuckPrize> record in m_World.LuckRecords)
                {
                    body.PutByte(0);
                    body.PutPerfixString(record.Key);
                    record.Value.Encode(body);
                }
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestRecordListRes, body));
        }
    }
}
