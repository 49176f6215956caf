// Stand-in of the game server: its side of the mall's and the item bag's messages. Requests are decoded as the
// client's doEncode writes them, replies encoded as the client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public class GameMsg_C2S_MallGoodsInfo : GameMsgBase
    {
        public byte m_nGoodType;
        public readonly List<uint> m_GoodsIDs = new List<uint>();

        public GameMsg_C2S_MallGoodsInfo()
            : base((int)GameMsgType.MSG_C2S_MallGoodsInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGoodType = DataIn.GetByte();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                m_GoodsIDs.Add(DataIn.GetUInt());
            }
            return true;
        }
    }

    public class GameMsg_S2C_MallGoodsInfo : GameMsgBase
    {
        public byte m_nGoodType;
        public readonly List<MallGoods.Goods> m_Goods = new List<MallGoods.Goods>();

        public GameMsg_S2C_MallGoodsInfo()
            : base((int)GameMsgType.MSG_S2C_MALL_GETGOODSRESULT)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nGoodType);
            DataOut.PutUShort((ushort)m_Goods.Count);
            foreach (MallGoods.Goods goods in m_Goods)
            {
                goods.Encode(DataOut);
            }
            return true;
        }
    }

    /// <summary>
    /// No notice of money to be cleared, no tip.
    /// </summary>
    public class GameMsg_S2C_EnterMallRes : GameMsgBase
    {
        public GameMsg_S2C_EnterMallRes()
            : base((int)GameMsgType.MSG_S2C_MALL_EnterMallRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(false);
            DataOut.PutPerfixString(string.Empty);
            DataOut.PutPerfixString(string.Empty);
            return true;
        }
    }

    /// <summary>
    /// A purchase: where it was bought from and each goods' id and option (PeddleGood).
    /// </summary>
    public class GameMsg_C2S_MallBuy : GameMsgBase
    {
        public class Peddle
        {
            public uint Type;
            public byte Index;
            public byte PayType;
        }

        public byte m_nBuyFrom;
        public readonly List<Peddle> m_Goods = new List<Peddle>();

        public GameMsg_C2S_MallBuy()
            : base((int)GameMsgType.MSG_C2S_MallBuy)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nBuyFrom = DataIn.GetByte();
            DecodeGoods(DataIn, m_Goods);
            return true;
        }

        public static void DecodeGoods(NetReadBuffer DataIn, List<Peddle> goods)
        {
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                Peddle peddle = new Peddle();
                peddle.Type = DataIn.GetUInt();
                peddle.Index = DataIn.GetByte();
                peddle.PayType = DataIn.GetByte();
                goods.Add(peddle);
            }
        }
    }

    /// <summary>
    /// The result of a purchase, wish, request or payment for another: 0 done, else the tips key of the error;
    /// a purchase adds where it was bought from.
    /// </summary>
    public class GameMsg_S2C_MallBuyResult : GameMsgBase
    {
        public byte m_nResult;
        public string m_strReturn = string.Empty;
        public byte m_nBuyFrom;

        public GameMsg_S2C_MallBuyResult(GameMsgType type)
            : base((int)type)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nResult);
            DataOut.PutPerfixString(m_strReturn);
            if (m_nMsgType == (ushort)GameMsgType.MSG_S2C_MALL_BUYRESULT)
            {
                DataOut.PutByte(m_nBuyFrom);
            }
            return true;
        }
    }

    public class GameMsg_C2S_MallDesire : GameMsgBase
    {
        public uint m_nTypeID;

        public GameMsg_C2S_MallDesire()
            : base((int)GameMsgType.MSG_C2S_MallDesire)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTypeID = DataIn.GetUInt();
            return true;
        }
    }

    public class GameMsg_C2S_MallAskFor : GameMsgBase
    {
        public string m_strDestRoleName;
        public string m_strInfo;
        public readonly List<GameMsg_C2S_MallBuy.Peddle> m_Goods = new List<GameMsg_C2S_MallBuy.Peddle>();

        public GameMsg_C2S_MallAskFor()
            : base((int)GameMsgType.MSG_C2S_MallAskFor)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strDestRoleName = DataIn.GetPerfixString();
            m_strInfo = DataIn.GetPerfixString();
            GameMsg_C2S_MallBuy.DecodeGoods(DataIn, m_Goods);
            return true;
        }
    }

    /// <summary>
    /// Another role asks for the goods, with the option it picked of each.
    /// </summary>
    public class GameMsg_S2C_MallMallBeAskedFor : GameMsgBase
    {
        public uint m_nRoleID;
        public string m_strRoleName;
        public string m_strInfo;
        public readonly List<KeyValuePair<MallGoods.Goods, byte>> m_Goods = new List<KeyValuePair<MallGoods.Goods, byte>>();

        public GameMsg_S2C_MallMallBeAskedFor()
            : base((int)GameMsgType.MSG_S2C_MallMallBeAskedFor)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutPerfixString(m_strRoleName);
            DataOut.PutPerfixString(m_strInfo);
            DataOut.PutUShort((ushort)m_Goods.Count);
            foreach (KeyValuePair<MallGoods.Goods, byte> goods in m_Goods)
            {
                goods.Key.Encode(DataOut);
            }
            DataOut.PutUShort((ushort)m_Goods.Count);
            foreach (KeyValuePair<MallGoods.Goods, byte> goods in m_Goods)
            {
                DataOut.PutUInt(goods.Key.ItemID);
                DataOut.PutByte(goods.Value);
            }
            return true;
        }
    }

    public class GameMSG_C2S_MALL_BEASKED_SEND : GameMsgBase
    {
        public uint m_nDestRoleID;
        public string m_strInfo;
        public readonly List<GameMsg_C2S_MallBuy.Peddle> m_Goods = new List<GameMsg_C2S_MallBuy.Peddle>();

        public GameMSG_C2S_MALL_BEASKED_SEND()
            : base((int)GameMsgType.MSG_C2S_MALL_BEASKED_SEND)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDestRoleID = DataIn.GetUInt();
            m_strInfo = DataIn.GetPerfixString();
            GameMsg_C2S_MallBuy.DecodeGoods(DataIn, m_Goods);
            return true;
        }
    }

    /// <summary>
    /// MSG_C2S_UseItem (a slot) or MSG_C2S_UseMutipleItem (a slot, its item and how many).
    /// </summary>
    public class GameMsg_C2S_UseItem : GameMsgBase
    {
        public ushort m_nColumn;
        public ushort m_nIndex;
        public uint m_nItemID;
        public int m_nCount = 1;

        public GameMsg_C2S_UseItem(GameMsgType type = GameMsgType.MSG_C2S_UseItem)
            : base((int)type)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nColumn = DataIn.GetUShort();
            m_nIndex = DataIn.GetUShort();
            if (m_nMsgType == (ushort)GameMsgType.MSG_C2S_UseMutipleItem)
            {
                m_nItemID = DataIn.GetUInt();
                m_nCount = DataIn.GetInt();
            }
            return true;
        }
    }

    public class GameMsg_S2C_UseItemFailed : GameMsgBase
    {
        public GameMsg_S2C_UseItemFailed()
            : base((int)GameMsgType.MSG_S2C_UseItemFailed)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    /// <summary>
    /// One slot of a column as it is now.
    /// </summary>
    public class GameMsg_S2C_RefreshItem : GameMsgBase
    {
        public RoleItem m_Item;

        public GameMsg_S2C_RefreshItem()
            : base((int)GameMsgType.MSG_S2C_RefreshItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_Item.Column);
            DataOut.PutUInt(m_Item.Type);
            DataOut.PutUShort(1);
            m_Item.Encode(DataOut);
            return true;
        }
    }

    public class GameMsg_S2C_UseMutipleItemSuc : GameMsgBase
    {
        public uint m_nItemID;
        public int m_nCount;

        public GameMsg_S2C_UseMutipleItemSuc()
            : base((int)GameMsgType.MSG_S2C_UseMutipleItemSuc)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nItemID);
            DataOut.PutInt(m_nCount);
            DataOut.PutPerfixString(string.Empty);
            return true;
        }
    }

    /// <summary>
    /// No item is cooling down.
    /// </summary>
    public class GameMsg_S2C_GetCoolDown : GameMsgBase
    {
        public GameMsg_S2C_GetCoolDown()
            : base((int)GameMsgType.MSG_S2C_GetCoolDown)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(0);
            return true;
        }
    }

    /// <summary>
    /// The slots (column, index) of the items to move between the bag and the storage.
    /// </summary>
    public class GameMsg_C2S_MoveItem : GameMsgBase
    {
        public readonly List<KeyValuePair<ushort, ushort>> m_Slots = new List<KeyValuePair<ushort, ushort>>();

        public GameMsg_C2S_MoveItem()
            : base((int)GameMsgType.MSG_C2S_MoveItem)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                ushort column = DataIn.GetUShort();
                m_Slots.Add(new KeyValuePair<ushort, ushort>(column, DataIn.GetUShort()));
            }
            return true;
        }
    }

    public class GameMsg_S2C_MoveItemSuccess : GameMsgBase
    {
        public readonly List<KeyValuePair<ushort, ushort>> m_Slots = new List<KeyValuePair<ushort, ushort>>();

        public GameMsg_S2C_MoveItemSuccess()
            : base((int)GameMsgType.MSG_S2C_MoveItemSuccess)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_Slots.Count);
            foreach (KeyValuePair<ushort, ushort> slot in m_Slots)
            {
                DataOut.PutUShort(slot.Key);
                DataOut.PutUShort(slot.Value);
            }
            return true;
        }
    }

    /// <summary>
    /// A failure that carries its error code (ItemError_n) alone: MSG_S2C_MoveItemFail, MSG_S2C_AddStorageFail.
    /// </summary>
    public class GameMsg_S2C_ErrorCode : GameMsgBase
    {
        private readonly ushort m_nError;

        public GameMsg_S2C_ErrorCode(GameMsgType type, ushort error)
            : base((int)type)
        {
            m_nError = error;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nError);
            return true;
        }
    }

    public class GameMsg_S2C_AddStorageSuccess : GameMsgBase
    {
        public int m_nCapacity;

        public GameMsg_S2C_AddStorageSuccess()
            : base((int)GameMsgType.MSG_S2C_AddStorageSuccess)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nCapacity);
            return true;
        }
    }

    /// <summary>
    /// The badge slots, the storage's slots and what more of them costs (gold).
    /// </summary>
    public class GameMsg_S2C_SyncBagConfig : GameMsgBase
    {
        public int m_nStorageCapacity;

        public GameMsg_S2C_SyncBagConfig()
            : base((int)GameMsgType.MSG_S2C_SyncBagConfig)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(0);
            DataOut.PutInt(m_nStorageCapacity);
            DataOut.PutPerfixString("Long-press an item to move it between the bag and the storage.");
            DataOut.PutInt((int)LoveDance.Client.Common.Money_Type.GoldCoin);
            DataOut.PutInt(World.StoragePrice);
            return true;
        }
    }

    /// <summary>
    /// MSG_C2S_SelectClothGroup (a group), MSG_C2S_UpdateClothGroup (a group and its clothes) or
    /// MSG_C2S_UpdateClothGroupName (a group and its name).
    /// </summary>
    public class GameMsg_C2S_ClothGroup : GameMsgBase
    {
        public byte m_nGroup;
        public string m_strName;
        public Dictionary<byte, uint> m_Clothes;

        public GameMsg_C2S_ClothGroup(GameMsgType type)
            : base((int)type)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGroup = DataIn.GetByte();
            if (m_nMsgType == (ushort)GameMsgType.MSG_C2S_UpdateClothGroupName)
            {
                m_strName = DataIn.GetPerfixString();
            }
            else if (m_nMsgType == (ushort)GameMsgType.MSG_C2S_UpdateClothGroup)
            {
                m_Clothes = new Dictionary<byte, uint>();
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; ++i)
                {
                    byte slot = DataIn.GetByte();
                    m_Clothes[slot] = DataIn.GetUInt();
                }
            }
            return true;
        }
    }

    /// <summary>
    /// 0 and the group now worn, or an error (a group the role's VIP level doesn't open).
    /// </summary>
    public class GameMsg_S2C_SelectClothGroupRes : GameMsgBase
    {
        public byte m_nError;
        public ClothGroup m_Group;

        public GameMsg_S2C_SelectClothGroupRes()
            : base((int)GameMsgType.MSG_S2C_SelectClothGroupRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nError);
            if (m_Group != null)
            {
                m_Group.Encode(DataOut);
            }
            return true;
        }
    }
}

namespace GameServer
{
    /// <summary>
    /// The points recharged in all, then each cumulative target and whether its reward was taken.
    /// </summary>
    public class GameMsg_S2C_GetLongActingRechargeInfo : GameMsgBase
    {
        public int m_nTotal;
        public readonly List<KeyValuePair<int, bool>> m_Targets = new List<KeyValuePair<int, bool>>();

        public GameMsg_S2C_GetLongActingRechargeInfo()
            : base((int)GameMsgType.MSG_S2C_GetLongActingRechargeInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nTotal);
            DataOut.PutUShort((ushort)m_Targets.Count);
            foreach (KeyValuePair<int, bool> target in m_Targets)
            {
                DataOut.PutInt(target.Key);
                DataOut.PutBool(target.Value);
            }
            return true;
        }
    }
}
