// Stand-in of the game server: the data the client waits for before its role enters the world (MainLogic's
// _EnterTheWorld waits for the black list, the mall's goods and the role's dance group). Encoded as the
// client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// The mall's goods in one part (part 1 of 1).
    /// </summary>
    public class GameMsg_S2C_AllMallGoodsInfo : GameMsgBase
    {
        public readonly List<MallGoods.Goods> m_Goods = new List<MallGoods.Goods>();

        public GameMsg_S2C_AllMallGoodsInfo()
            : base((int)GameMsgType.MSG_S2C_MALL_ALL_GOODS)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(1);
            DataOut.PutUShort(1);
            DataOut.PutUShort((ushort)m_Goods.Count);
            foreach (MallGoods.Goods goods in m_Goods)
            {
                goods.Encode(DataOut);
            }
            return true;
        }
    }

    /// <summary>
    /// The role's dance group: none (group 0, no members, no applications).
    /// </summary>
    public class GameMsg_S2C_DanceGroupInfo : GameMsgBase
    {
        public GameMsg_S2C_DanceGroupInfo()
            : base((int)GameMsgType.MSG_S2C_DanceGroupInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(0);
            // MyDanceGroupInfo: id, name, level, leader id and name, badge, effect, max members,
            // honor, resources A-C and their maximums, announcement, profile, creation, dismiss and
            // cancel-dismiss times, ceremonies, activity.
            DataOut.PutUInt(0);
            DataOut.PutPerfixString(string.Empty);
            DataOut.PutUShort(0);
            DataOut.PutUInt(0);
            DataOut.PutPerfixString(string.Empty);
            DataOut.PutUShort(0);
            DataOut.PutUShort(0);
            DataOut.PutUShort(0);
            for (int i = 0; i < 7; ++i)
            {
                DataOut.PutUInt(0);
            }
            DataOut.PutPerfixString(string.Empty);
            DataOut.PutPerfixString(string.Empty);
            DataOut.PutUInt(0);
            DataOut.PutUInt(0);
            DataOut.PutUInt(0);
            DataOut.PutInt(0);
            DataOut.PutUInt(0);
            DataOut.PutUShort(0);
            DataOut.PutUShort(0);
            return true;
        }
    }
}
