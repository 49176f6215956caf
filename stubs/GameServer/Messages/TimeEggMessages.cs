// Stand-in of the game server: the time egg's replies, written as the client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public static class TimeEggMessages
    {
        /// <summary>
        /// The role's eggs as GameMsg_S2C_SyncRoleTimeEggInfo reads them: the partner and the seconds left.
        /// </summary>
        public static Reply Sync(Role role, List<TimeEgg> eggs)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_SyncRoleTimeEggInfo);
            reply.Body.PutUShort((ushort)eggs.Count);
            foreach (TimeEgg egg in eggs)
            {
                Role partner = egg.Other(role);
                reply.Body.PutUInt(egg.EggID);
                reply.Body.PutByte(egg.SceneID);
                reply.Body.PutUInt(partner.RoleID);
                reply.Body.PutPerfixString(partner.Name);
                reply.Body.PutUInt(egg.Remaining());
            }
            return reply;
        }

        /// <summary>
        /// The gifts an egg may hold (the mall's goods, at their price) and the partner's wishes.
        /// </summary>
        public static Reply Gifts(IEnumerable<MallGoods.Goods> goods, List<uint> wishes)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_DoAmusementActionSuc);
            reply.Body.PutByte(8);
            List<uint> items = new List<uint>();
            foreach (MallGoods.Goods one in goods)
            {
                items.Add(one.ItemID);
            }
            PutIds(reply.Body, items);
            reply.Body.PutUInt(100);
            PutIds(reply.Body, wishes);
            return reply;
        }

        private static void PutIds(NetWriteBuffer DataOut, List<uint> ids)
        {
            DataOut.PutUShort((ushort)ids.Count);
            foreach (uint id in ids)
            {
                DataOut.PutUInt(id);
            }
        }

        /// <summary>
        /// An egg opened (AmusementActionParam_OpenTimeEgg) for the opener: the partner's words and gift,
        /// the money.
        /// </summary>
        public static Reply Open(byte openType, Role opener, Role partner, string words, int extraMoney, List<KeyValuePair<uint, byte>> gift)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_DoAmusementActionSuc);
            reply.Body.PutByte(11);
            reply.Body.PutByte(openType);
            reply.Body.PutUInt(opener.RoleID);
            reply.Body.PutUInt(partner.RoleID);
            reply.Body.PutPerfixString(partner.Name);
            reply.Body.PutPerfixString(words);
            reply.Body.PutInt(TimeEgg.FixedMoney);
            reply.Body.PutInt(extraMoney);
            reply.Body.PutUShort(0);
            reply.Body.PutUShort(0);
            reply.Body.PutUShort((ushort)gift.Count);
            foreach (KeyValuePair<uint, byte> one in gift)
            {
                PutItem(reply.Body, one.Key, 1);
            }
            return reply;
        }

        private static void PutItem(NetWriteBuffer DataOut, uint itemID, ushort count)
        {
            DataOut.PutUInt(itemID);
            DataOut.PutUShort(count);
            DataOut.PutInt(0);
        }

        /// <summary>
        /// What an egg gives (GameMsg_S2C_QueryTimeEggReward): the fixed and the extra money, and its help.
        /// </summary>
        public static Reply Reward()
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_QueryTimeEggReward);
            reply.Body.PutUShort(0);
            reply.Body.PutInt(TimeEgg.FixedMoney);
            reply.Body.PutUShort(0);
            reply.Body.PutInt(TimeEgg.ExtraMoney);
            reply.Body.PutPerfixString(Tables.Tip("TimeEgg_HelpTitle"));
            reply.Body.PutPerfixString(Tables.Tip("TimeEgg_Help"));
            return reply;
        }
    }
}
