// Stand-in of the game server: the magic arrays (res/Data/MagicArray.txt), a call once or ten times paid with the
// role's money or free when its time has come, its prizes by tier (res/Data/MagicArrayPrize.txt), the Magic Coins
// each call gives and the exchange they buy from (res/Data/MagicArrayExchange.txt, shown with the arrays).
using System;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>
        /// Array index to the time its next free call comes (none: free now).
        /// </summary>
        public readonly Dictionary<ushort, DateTime> MagicFreeAt = new Dictionary<ushort, DateTime>();
        /// <summary>
        /// The arrays the role has paid a call of.
        /// </summary>
        public readonly HashSet<ushort> MagicPaid = new HashSet<ushort>();
    }

    public partial class Session
    {
        public const uint MagicCoin = 31105;
        private const byte MagicNoMoney = 1;
        private const byte MagicNoArray = 2;

        static partial void AddMagicArrayRequests()
        {
            Add(GameMsgType.MSG_C2S_RequestMagicArrayConfig, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_RequestMagicArrayConfig), (s, m) => s.SendMagicArrays());
            Add(GameMsgType.MSG_C2S_RequestCallMagicArray, () => new GameMsg_C2S_RequestCallMagicArray(), (s, m) => s.OnCallMagicArray((GameMsg_C2S_RequestCallMagicArray)m));
            Add(GameMsgType.MSG_C2S_RequestPreviewReward, () => new GameMsg_C2S_RequestPreviewReward(), (s, m) => s.OnPreviewMagicArray((GameMsg_C2S_RequestPreviewReward)m));
        }

        private static string[] MagicArrayRow(ushort index)
        {
            return new List<string[]>(Tables.Rows("MagicArray.txt")).Find(row => ushort.Parse(row[0]) == index);
        }

        private static uint MagicFreeSeconds(Role role, ushort index, DateTime now)
        {
            DateTime at;
            return role.MagicFreeAt.TryGetValue(index, out at) && at > now ? (uint)Math.Ceiling((at - now).TotalSeconds) : 0;
        }

        /// <summary>
        /// The exchange (it has no request of its own), then the arrays as MagicArrayInfo reads them: the money and
        /// prices, whether the role paid one before, the seconds to its free call, no call items.
        /// </summary>
        private void SendMagicArrays()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            NetWriteBuffer exchange = new NetWriteBuffer();
            List<string[]> goods = new List<string[]>(Tables.Rows("MagicArrayExchange.txt"));
            exchange.PutUInt(MagicCoin);
            exchange.PutUShort((ushort)goods.Count);
            foreach (string[] row in goods)
            {
                exchange.PutUInt(uint.Parse(row[0]));
                exchange.PutUShort(ushort.Parse(row[1]));
                exchange.PutInt(0);
                exchange.PutUInt(uint.Parse(row[2]));
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestExchangeListRes, exchange));

            DateTime now = DateTime.Now;
            List<string[]> arrays = new List<string[]>(Tables.Rows("MagicArray.txt"));
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte(0);
            body.PutInt(0);
            body.PutUShort((ushort)arrays.Count);
            lock (m_World.Lock)
            {
                foreach (string[] row in arrays)
                {
                    ushort index = ushort.Parse(row[0]);
                    body.PutUShort(index);
                    body.PutByte(byte.Parse(row[1]));
                    body.PutInt(int.Parse(row[2]));
                    body.PutInt(int.Parse(row[3]));
                    body.PutBool(role.MagicPaid.Contains(index));
                    body.PutUInt(MagicFreeSeconds(role, index, now));
                    body.PutUShort(0);
                }
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SyncMagicArrayConfig, body));
        }

        /// <summary>
        /// One call (call type 0: free when its time has come, else paid) or ten (type 1, always paid), paid with the
        /// array's money; each gives a prize drawn by weight (special from the top tier) and a Magic Coin. Too little
        /// money or an unknown array is answered with its error.
        /// </summary>
        private void OnCallMagicArray(GameMsg_C2S_RequestCallMagicArray request)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            DateTime now = DateTime.Now;
            string[] array = MagicArrayRow(request.m_nIndex);
            int count = request.m_nCallType == 1 ? 10 : 1;
            byte error = array == null || request.m_nCallType > 1 ? MagicNoArray : (byte)0;
            bool free = false;
            if (error == 0)
            {
                free = count == 1 && m_World.Locked(() => MagicFreeSeconds(role, request.m_nIndex, now)) == 0;
                if (!free && !ChangeMoney((Money_Type)byte.Parse(array[1]), -int.Parse(array[count == 1 ? 2 : 3])))
                {
                    error = MagicNoMoney;
                }
            }
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte(error);
            body.PutUShort(request.m_nIndex);
            if (error != 0)
            {
                body.PutUInt(0);
                body.PutUInt(0);
                body.PutInt(0);
                body.PutUShort(0);
                Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestCallMagicArrayRes, body));
                return;
            }
            List<string[]> prizes = new List<string[]>(Tables.Rows("MagicArrayPrize.txt")).FindAll(row => row[0] == array[0]);
            List<string[]> drawn = new List<string[]>();
            GameMsg_S2C_BatchRefreshItem refresh = new GameMsg_S2C_BatchRefreshItem();
            uint freeSeconds;
            lock (m_World.Lock)
            {
                if (free)
                {
                    role.MagicFreeAt[request.m_nIndex] = now.AddSeconds(int.Parse(array[4]));
                }
                else
                {
                    role.MagicPaid.Add(request.m_nIndex);
                }
                freeSeconds = MagicFreeSeconds(role, request.m_nIndex, now);
                for (int i = 0; i < count; ++i)
                {
                    string[] prize = PickByWeight(prizes, row => int.Parse(row[4]));
                    drawn.Add(prize);
                    refresh.m_Items.Add(AddItem(role, uint.Parse(prize[2]), ushort.Parse(prize[3])));
                }
                refresh.m_Items.Add(AddItem(role, MagicCoin, (ushort)count));
            }
            Send(refresh);
            body.PutUInt(freeSeconds);
            body.PutUInt(MagicCoin);
            body.PutInt(count);
            body.PutUShort((ushort)drawn.Count);
            foreach (string[] prize in drawn)
            {
                body.PutUInt(uint.Parse(prize[2]));
                body.PutUShort(ushort.Parse(prize[3]));
                body.PutInt(0);
                body.PutBool(prize[1] == "0");
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestCallMagicArrayRes, body));
        }

        /// <summary>
        /// A page of an array's prizes of a tier, with how many the tier holds.
        /// </summary>
        private void OnPreviewMagicArray(GameMsg_C2S_RequestPreviewReward request)
        {
            List<string[]> tier = new List<string[]>(Tables.Rows("MagicArrayPrize.txt")).FindAll(row => ushort.Parse(row[0]) == request.m_nIndex && byte.Parse(row[1]) == request.m_nLevel);
            int first = Math.Max(0, request.m_nPage) * Math.Max(1, request.m_nCount);
            List<string[]> page = tier.GetRange(Math.Min(first, tier.Count), Math.Max(0, Math.Min(request.m_nCount, tier.Count - first)));
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(request.m_nIndex);
            body.PutByte(request.m_nLevel);
            body.PutInt(request.m_nPage);
            body.PutInt(tier.Count);
            body.PutUShort((ushort)page.Count);
            foreach (string[] prize in page)
            {
                body.PutUInt(uint.Parse(prize[2]));
                body.PutUShort(ushort.Parse(prize[3]));
                body.PutInt(0);
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestPreviewRewardRes, body));
        }
    }
}
