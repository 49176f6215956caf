// Stand-in of the game server: the mall. Its goods are res/Data/MallGoods.txt; a purchase is paid from the
// role's money (a shortfall of gold or bound points made up with points, as the client's cart reckons it) and
// its items go into the role's bag; a role may ask another for goods, which that role pays for.
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// The mall's goods (read only).
    /// </summary>
    public class MallGoods
    {
        public const byte PayPoints = 1;
        public const byte PayMixed = 2;
        public const byte PayGold = 3;
        public const byte PayBindPoints = 4;

        public class Goods
        {
            public uint ItemID;
            public byte GoodsType;
            public byte PayType;
            public uint[] Prices = new uint[4];
            public ushort[] Nums = new ushort[4];
            public uint Discount;
            public uint UseChangePercent;
            public byte HotType;
            public bool IsNew;
            public bool Recommend;
            public bool Precious;

            /// <summary>
            /// As the client's MallGood.doDecode reads it.
            /// </summary>
            public void Encode(NetWriteBuffer DataOut)
            {
                DataOut.PutUInt(ItemID);
                DataOut.PutByte(GoodsType);
                DataOut.PutByte(PayType);
                foreach (uint price in Prices)
                {
                    DataOut.PutUInt(price);
                }
                foreach (ushort num in Nums)
                {
                    DataOut.PutUShort(num);
                }
                DataOut.PutUInt(Discount);
                DataOut.PutUInt(UseChangePercent);
                DataOut.PutByte(HotType);
                DataOut.PutBool(IsNew);
                DataOut.PutBool(Recommend);
                DataOut.PutBool(Precious);
            }

            /// <summary>
            /// What option index costs, as the client's CartUnit reckons it: points, gold and bound points;
            /// false for an option not sold.
            /// </summary>
            public bool Cost(byte index, out uint points, out uint gold, out uint bindPoints)
            {
                points = gold = bindPoints = 0;
                if (index >= Prices.Length || Prices[index] == 0)
                {
                    return false;
                }
                uint price = Prices[index];
                if (Discount > 0 && Discount < 100 && PayType != PayMixed)
                {
                    price = price * Discount / 100;
                }
                if (PayType == PayPoints)
                {
                    points = price;
                }
                else if (PayType == PayGold)
                {
                    gold = price;
                }
                else if (PayType == PayBindPoints)
                {
                    bindPoints = price;
                }
                else
                {
                    gold = price * UseChangePercent / 100;
                    bindPoints = price - gold;
                }
                return true;
            }
        }

        private readonly Dictionary<uint, Goods> m_Goods = new Dictionary<uint, Goods>();

        public MallGoods()
        {
            foreach (string[] row in Tables.Rows("MallGoods.txt"))
            {
                Goods goods = new Goods();
                goods.ItemID = uint.Parse(row[0]);
                goods.GoodsType = byte.Parse(row[1]);
                goods.PayType = byte.Parse(row[2]);
                for (int i = 0; i < 4; ++i)
                {
                    goods.Prices[i] = uint.Parse(row[3 + i]);
                    goods.Nums[i] = ushort.Parse(row[7 + i]);
                }
                goods.Discount = uint.Parse(row[11]);
                goods.UseChangePercent = uint.Parse(row[12]);
                goods.HotType = byte.Parse(row[13]);
                goods.IsNew = row[14] == "1";
                goods.Recommend = row[15] == "1";
                goods.Precious = row[16] == "1";
                m_Goods[goods.ItemID] = goods;
            }
        }

        public List<Goods> All()
        {
            return new List<Goods>(m_Goods.Values);
        }

        public Goods Find(uint itemID)
        {
            Goods goods;
            m_Goods.TryGetValue(itemID, out goods);
            return goods;
        }
    }

    public partial class World
    {
        public readonly MallGoods Mall = new MallGoods();

        /// <summary>
        /// Pays for the goods (item id and option index) from the role's money, a shortfall of gold, then of
        /// bound points, made up with points, and puts their items in the receiver's bag (none: they are
        /// kept for later). Null on success with the receiver's slots changed; else the error key
        /// (NotEnoughMoney: too little money).
        /// </summary>
        public string Buy(Role role, Role receiver, List<KeyValuePair<uint, byte>> goods, List<RoleItem> changed)
        {
            lock (m_Lock)
            {
                long points = 0, gold = 0, bindPoints = 0;
                foreach (KeyValuePair<uint, byte> one in goods)
                {
                    MallGoods.Goods sold = Mall.Find(one.Key);
                    uint p, g, b;
                    if (sold == null || sold.Precious || !sold.Cost(one.Value, out p, out g, out b))
                    {
                        return "Goods_NotSold";
                    }
                    points += p;
                    gold += g;
                    bindPoints += b;
                }
                if (!PayLocked(role, points, gold, bindPoints))
                {
                    return World.NotEnoughMoney;
                }
                foreach (KeyValuePair<uint, byte> one in goods)
                {
                    MallGoods.Goods sold = Mall.Find(one.Key);
                    if (receiver != null)
                    {
                        changed.AddRange(AddItemLocked(receiver, one.Key, System.Math.Max((ushort)1, sold.Nums[one.Value])));
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Takes the price from the role's money (under m_Lock), a shortfall of gold, then of bound points, made
        /// up with points; false, and nothing taken, where the role has too little.
        /// </summary>
        private static bool PayLocked(Role role, long points, long gold, long bindPoints)
        {
            if (gold > role.Money)
            {
                bindPoints += gold - role.Money;
                gold = role.Money;
            }
            if (bindPoints > role.PtBind)
            {
                points += bindPoints - role.PtBind;
                bindPoints = role.PtBind;
            }
            if (points > role.Pt)
            {
                return false;
            }
            role.Money -= (uint)gold;
            role.PtBind -= (uint)bindPoints;
            role.Pt -= (uint)points;
            return true;
        }
    }

    public partial class Session
    {
        static partial void AddItemRequests()
        {
            Add(GameMsgType.MSG_C2S_MallGoodsInfo, () => new GameMsg_C2S_MallGoodsInfo(), (s, m) => s.OnMallGoodsInfo((GameMsg_C2S_MallGoodsInfo)m));
            Add(GameMsgType.MSG_C2S_EnterMall, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_EnterMall), (s, m) => s.Send(new GameMsg_S2C_EnterMallRes()));
            // a visit the mall counts; nothing is answered
            Add(GameMsgType.MSG_C2S_MALLAction_EnterMall, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_MALLAction_EnterMall), (s, m) => { });
            Add(GameMsgType.MSG_C2S_MallBuy, () => new GameMsg_C2S_MallBuy(), (s, m) => s.OnMallBuy((GameMsg_C2S_MallBuy)m));
            Add(GameMsgType.MSG_C2S_MallDesire, () => new GameMsg_C2S_MallDesire(), (s, m) => s.OnMallDesire((GameMsg_C2S_MallDesire)m));
            Add(GameMsgType.MSG_C2S_MallAskFor, () => new GameMsg_C2S_MallAskFor(), (s, m) => s.OnMallAskFor((GameMsg_C2S_MallAskFor)m));
            Add(GameMsgType.MSG_C2S_MALL_BEASKED_SEND, () => new GameMSG_C2S_MALL_BEASKED_SEND(), (s, m) => s.OnMallBeAskedSend((GameMSG_C2S_MALL_BEASKED_SEND)m));
            AddBagRequests();
            AddRechargeRequests();
            AddHandbookRequests();
            AddClothEffectRequests();
        }

        static partial void AddBagRequests();
        static partial void AddRechargeRequests();
        static partial void AddHandbookRequests();
        static partial void AddClothEffectRequests();

        /// <summary>
        /// The mall's goods: all of them for the default mall, those listed for MALL_SOME.
        /// </summary>
        private void OnMallGoodsInfo(GameMsg_C2S_MallGoodsInfo request)
        {
            GameMsg_S2C_MallGoodsInfo reply = new GameMsg_S2C_MallGoodsInfo();
            reply.m_nGoodType = request.m_nGoodType;
            foreach (MallGoods.Goods goods in m_World.Mall.All())
            {
                if (request.m_nGoodType != (byte)LoveDance.Client.Network.Mall.MallGoodType.MALL_SOME || request.m_GoodsIDs.Contains(goods.ItemID))
                {
                    reply.m_Goods.Add(goods);
                }
            }
            Send(reply);
            if (request.m_nGoodType == (byte)LoveDance.Client.Network.Mall.MallGoodType.MALL_SOME)
            {
                // the goods asked by id are answered by their own message too (a gift's or a VIP card's)
                Reply some = new Reply(GameMsgType.MSG_S2C_MallSomeGoodsResult);
                some.Body.PutUShort((ushort)reply.m_Goods.Count);
                foreach (MallGoods.Goods goods in reply.m_Goods)
                {
                    goods.Encode(some.Body);
                }
                Send(some);
            }
        }

        /// <summary>
        /// The mall's goods in one part, as sent at login.
        /// </summary>
        private GameMsg_S2C_AllMallGoodsInfo AllMallGoods()
        {
            GameMsg_S2C_AllMallGoodsInfo msg = new GameMsg_S2C_AllMallGoodsInfo();
            msg.m_Goods.AddRange(m_World.Mall.All());
            return msg;
        }

        private void OnMallBuy(GameMsg_C2S_MallBuy request)
        {
            if (Role == null)
            {
                return;
            }
            List<KeyValuePair<uint, byte>> goods = new List<KeyValuePair<uint, byte>>();
            foreach (GameMsg_C2S_MallBuy.Peddle peddle in request.m_Goods)
            {
                goods.Add(new KeyValuePair<uint, byte>(peddle.Type, peddle.Index));
            }
            GameMsg_S2C_MallBuyResult reply = new GameMsg_S2C_MallBuyResult(GameMsgType.MSG_S2C_MALL_BUYRESULT);
            reply.m_nBuyFrom = request.m_nBuyFrom;
            Pay(Role, goods, reply);
            Send(reply);
        }

        /// <summary>
        /// Pays for the goods from role (this session's role), refreshes its money and bag, and sets the result:
        /// 0 bought, 4 too little money, 1 with the error key otherwise.
        /// </summary>
        private void Pay(Role role, List<KeyValuePair<uint, byte>> goods, GameMsg_S2C_MallBuyResult result)
        {
            List<RoleItem> changed = new List<RoleItem>();
            uint money = role.Money, pt = role.Pt, ptBind = role.PtBind;
            string error = goods.Count == 0 ? "Goods_EmptyCart" : m_World.Buy(role, role, goods, changed);
            if (error == World.NotEnoughMoney)
            {
                result.m_nResult = 4;
                return;
            }
            if (error != null)
            {
                result.m_nResult = 1;
                result.m_strReturn = error;
                return;
            }
            result.m_strReturn = "Goods_Pay_OK";
            SendMoneyChanges(role, money, pt, ptBind);
            AddMedalBought(role, goods.Count);
            Log.Write(m_strPeer + ": " + role.Name + " paid for " + goods.Count + " goods");
            SendItems(changed);
        }

        /// <summary>
        /// The refresh messages of the role's money that differs from what it was.
        /// </summary>
        private void SendMoneyChanges(Role role, uint money, uint pt, uint ptBind)
        {
            if (role.Money != money)
            {
                Send(new GameMsg_S2C_RefreshMoney(role.Money));
            }
            if (role.Pt != pt)
            {
                Send(new GameMsg_S2C_RefreshPt(role.Pt, role.PtTotal));
            }
            if (role.PtBind != ptBind)
            {
                Send(new GameMsg_S2C_RefreshPtBind(role.PtBind));
            }
        }

        /// <summary>
        /// The slots changed, as one batch refresh.
        /// </summary>
        private void SendItems(List<RoleItem> changed)
        {
            if (changed.Count > 0)
            {
                GameMsg_S2C_BatchRefreshItem refresh = new GameMsg_S2C_BatchRefreshItem();
                refresh.m_Items.AddRange(changed);
                Send(refresh);
            }
        }

        /// <summary>
        /// A wish is kept with the role; a goods the mall doesn't sell is refused.
        /// </summary>
        private void OnMallDesire(GameMsg_C2S_MallDesire request)
        {
            GameMsg_S2C_MallBuyResult reply = new GameMsg_S2C_MallBuyResult(GameMsgType.MSG_S2C_MALL_DESIRERESULT);
            if (Role == null || m_World.Mall.Find(request.m_nTypeID) == null)
            {
                reply.m_nResult = 1;
                reply.m_strReturn = "Goods_NotSold";
            }
            else
            {
                m_World.AddWish(Role, request.m_nTypeID);
                reply.m_strReturn = "Goods_DesireOK";
            }
            Send(reply);
        }

        /// <summary>
        /// Asks the role named for the goods: it is told of them (with the options picked) if it is on line.
        /// </summary>
        private void OnMallAskFor(GameMsg_C2S_MallAskFor request)
        {
            GameMsg_S2C_MallBuyResult reply = new GameMsg_S2C_MallBuyResult(GameMsgType.MSG_S2C_MALL_ASKFORRESULT);
            Role target = m_World.FindRole(request.m_strDestRoleName);
            Session session = target != null ? m_World.FindSession(target.RoleID) : null;
            if (Role == null || session == null || target == Role)
            {
                reply.m_nResult = 1;
                reply.m_strReturn = "Goods_AskFor_NoRole";
                Send(reply);
                return;
            }
            GameMsg_S2C_MallMallBeAskedFor asked = new GameMsg_S2C_MallMallBeAskedFor();
            asked.m_nRoleID = Role.RoleID;
            asked.m_strRoleName = Role.Name;
            asked.m_strInfo = request.m_strInfo;
            foreach (GameMsg_C2S_MallBuy.Peddle peddle in request.m_Goods)
            {
                MallGoods.Goods goods = m_World.Mall.Find(peddle.Type);
                if (goods != null)
                {
                    asked.m_Goods.Add(new KeyValuePair<MallGoods.Goods, byte>(goods, peddle.Index));
                }
            }
            session.Send(asked);
            reply.m_strReturn = "Goods_AskFor_OK";
            Send(reply);
        }

        /// <summary>
        /// This role pays for the goods another asked for; they go into the asker's bag.
        /// </summary>
        private void OnMallBeAskedSend(GameMSG_C2S_MALL_BEASKED_SEND request)
        {
            GameMsg_S2C_MallBuyResult reply = new GameMsg_S2C_MallBuyResult(GameMsgType.MSG_S2C_MALL_BEASKED_SENDRESULT);
            Role asker = m_World.FindRole(request.m_nDestRoleID);
            if (Role == null || asker == null)
            {
                reply.m_nResult = 1;
                reply.m_strReturn = "Goods_AskFor_NoRole";
                Send(reply);
                return;
            }
            List<KeyValuePair<uint, byte>> goods = new List<KeyValuePair<uint, byte>>();
            foreach (GameMsg_C2S_MallBuy.Peddle peddle in request.m_Goods)
            {
                goods.Add(new KeyValuePair<uint, byte>(peddle.Type, peddle.Index));
            }
            uint money = Role.Money, pt = Role.Pt, ptBind = Role.PtBind;
            List<RoleItem> changed = new List<RoleItem>();
            string error = goods.Count == 0 ? "Goods_EmptyCart" : m_World.Buy(Role, asker, goods, changed);
            if (error != null)
            {
                reply.m_nResult = 1;
                reply.m_strReturn = error == World.NotEnoughMoney ? "Goods_AskForCharge" : error;
                Send(reply);
                return;
            }
            SendMoneyChanges(Role, money, pt, ptBind);
            AddMedalBought(Role, goods.Count);
            Session askerSession = m_World.FindSession(asker.RoleID);
            if (askerSession != null)
            {
                askerSession.SendItems(changed);
            }
            reply.m_strReturn = "Goods_Pay_OK";
            Send(reply);
        }
    }
}
