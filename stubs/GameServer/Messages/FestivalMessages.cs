// Stand-in of the game server: its side of the festival window's free gifts, wishes, blessings and the
// activities' extra info, encoded as the client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public class GameMsg_C2S_GetFestivalGift : GameMsgBase
    {
        public byte m_Index;

        public GameMsg_C2S_GetFestivalGift()
            : base((int)GameMsgType.MSG_C2S_GetFestivalGift)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Index = DataIn.GetByte();
            return true;
        }
    }

    /// <summary>
    /// Open, and the gifts still to take.
    /// </summary>
    public class GameMsg_S2C_GetFestivalFreeGiftInfoResult : GameMsgBase
    {
        public readonly List<byte> m_Gifts = new List<byte>();

        public GameMsg_S2C_GetFestivalFreeGiftInfoResult()
            : base((int)GameMsgType.MSG_S2C_GetFestivalFreeGiftInfoResult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(true);
            DataOut.PutUShort((ushort)m_Gifts.Count);
            foreach (byte gift in m_Gifts)
            {
                DataOut.PutByte(gift);
            }
            return true;
        }
    }

    /// <summary>
    /// Open, the wishes left and the cards one wish uses; a wish gives no item, its gold, no mysterious gift.
    /// </summary>
    public class GameMsg_S2C_GetFestivalWishInfoResult : GameMsgBase
    {
        public int m_nWishes;

        public GameMsg_S2C_GetFestivalWishInfoResult()
            : base((int)GameMsgType.MSG_S2C_GetFestivalWishInfoResult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(true);
            DataOut.PutInt(m_nWishes);
            DataOut.PutInt(FestivalBoard.CardsPerWish);
            DataOut.PutUShort(0);
            DataOut.PutInt(FestivalBoard.WishMoney);
            DataOut.PutBool(false);
            return true;
        }
    }

    public class GameMsg_S2C_GetFestivalBlessInfoResult : GameMsgBase
    {
        public GameMsg_S2C_GetFestivalBlessInfoResult()
            : base((int)GameMsgType.MSG_S2C_GetFestivalBlessInfoResult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(FestivalBoard.SecondsToStart <= 0);
            return true;
        }
    }

    public class GameMsg_S2C_GetExtraActivityInfoResult : GameMsgBase
    {
        public GameMsg_S2C_GetExtraActivityInfoResult()
            : base((int)GameMsgType.MSG_S2C_GetExtraActivityInfoResult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(FestivalBoard.AmuseSceneID);
            return true;
        }
    }

    /// <summary>
    /// A gift taken or a wish made (by its type): no item, the gold.
    /// </summary>
    public class GameMsg_S2C_FestivalGold : GameMsgBase
    {
        public int m_nMoney;

        public GameMsg_S2C_FestivalGold(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(0);
            DataOut.PutInt(m_nMoney);
            return true;
        }
    }

    /// <summary>
    /// A gift not taken or a wish not made (by its type), with its error.
    /// </summary>
    public class GameMsg_S2C_FestivalFail : GameMsgBase
    {
        public ushort m_ErrorType;

        public GameMsg_S2C_FestivalFail(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_ErrorType);
            return true;
        }
    }
}
