// Stand-in of the game server: its side of the role's own messages (game settings, handbook). Requests
// are decoded as the client's doEncode writes them, replies encoded as the client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public class GameMSG_C2S_OptionSetting : GameMsgBase
    {
        public byte m_nOption;
        public byte m_bState;

        public GameMSG_C2S_OptionSetting()
            : base((int)GameMsgType.MSG_C2S_OptionSetting)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nOption = DataIn.GetByte();
            m_bState = DataIn.GetByte();
            return true;
        }
    }

    public class GameMSG_S2C_OptionSettingSuc : GameMsgBase
    {
        public byte m_nOption;
        public byte m_bState;

        public GameMSG_S2C_OptionSettingSuc()
            : base((int)GameMsgType.MSG_S2C_OptionSettingSuc)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nOption);
            DataOut.PutByte(m_bState);
            return true;
        }
    }

    public class GameMsg_C2S_RequestHandbookCostumeInfo : GameMsgBase
    {
        public GameMsg_C2S_RequestHandbookCostumeInfo()
            : base((int)GameMsgType.MSG_C2S_RequestHandbookCostumeInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
    }

    /// <summary>
    /// The costumes' like, dislike and collect counts, in one last page.
    /// </summary>
    public class GameMsg_S2C_RequestHandbookCostumeInfo : GameMsgBase
    {
        public readonly List<int[]> m_Counts = new List<int[]>();

        public GameMsg_S2C_RequestHandbookCostumeInfo()
            : base((int)GameMsgType.MSG_S2C_RequestHandbookCostumeInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_Counts.Count);
            foreach (int[] counts in m_Counts)
            {
                DataOut.PutUInt((uint)counts[0]);
                DataOut.PutInt(counts[1]);
                DataOut.PutInt(counts[2]);
                DataOut.PutInt(counts[3]);
            }
            DataOut.PutBool(true);
            return true;
        }
    }

    /// <summary>
    /// mType 1 like, 2 dislike, 3 collect; mState sets it or takes it back. MSG_C2S_RequestSetClothEffectState has
    /// the same body (a cloth effect suit's like or dislike).
    /// </summary>
    public class GameMsg_C2S_RequestSetCostumeState : GameMsgBase
    {
        public uint mHandbookId;
        public byte mType;
        public bool mState;

        public GameMsg_C2S_RequestSetCostumeState(GameMsgType type = GameMsgType.MSG_C2S_RequestSetCostumeState)
            : base((int)type)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mHandbookId = DataIn.GetUInt();
            mType = DataIn.GetByte();
            mState = DataIn.GetBool();
            return true;
        }
    }

    /// <summary>
    /// mErrorCode 1 is success.
    /// </summary>
    public class GameMsg_S2C_RequestSetCostumeState : GameMsgBase
    {
        public byte mErrorCode;

        public GameMsg_S2C_RequestSetCostumeState()
            : base((int)GameMsgType.MSG_S2C_RequestSetCostumeState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(mErrorCode);
            return true;
        }
    }

    public class GameMsg_C2S_ChangeEquip : GameMsgBase
    {
        public short[,] itemList;

        public GameMsg_C2S_ChangeEquip()
            : base((int)GameMsgType.MSG_C2S_ChangeEquip)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort rows = DataIn.GetUShort();
            itemList = new short[rows, 2];
            for (int n = 0; n < rows; n++)
            {
                itemList[n, 0] = DataIn.GetShort();
                itemList[n, 1] = DataIn.GetShort();
            }
            return true;
        }
    }

    /// <summary>
    /// Slots of the role's columns that changed, each as the client's CItemBase.Decode reads it (an
    /// emptied slot has type 0).
    /// </summary>
    public class GameMsg_S2C_BatchRefreshItem : GameMsgBase
    {
        public readonly List<RoleItem> m_Items = new List<RoleItem>();

        public GameMsg_S2C_BatchRefreshItem()
            : base((int)GameMsgType.MSG_S2C_BatchRefreshItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_Items.Count);
            foreach (RoleItem item in m_Items)
            {
                item.Encode(DataOut);
            }
            return true;
        }
    }
}

namespace GameServer
{
    /// <summary>
    /// The role's gold now.
    /// </summary>
    public class GameMsg_S2C_RefreshMoney : GameMsgBase
    {
        private readonly uint m_nMoney;

        public GameMsg_S2C_RefreshMoney(uint money)
            : base((int)GameMsgType.MSG_S2C_RefreshMoney)
        {
            m_nMoney = money;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMoney);
            return true;
        }
    }

    /// <summary>
    /// The role's points now, and all it ever got.
    /// </summary>
    public class GameMsg_S2C_RefreshPt : GameMsgBase
    {
        private readonly uint m_nPt;
        private readonly uint m_nPtTotal;

        public GameMsg_S2C_RefreshPt(uint pt, uint ptTotal)
            : base((int)GameMsgType.MSG_S2C_RefreshPt)
        {
            m_nPt = pt;
            m_nPtTotal = ptTotal;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nPt);
            DataOut.PutUInt(m_nPtTotal);
            return true;
        }
    }

    public class GameMsg_S2C_RefreshPtBind : GameMsgBase
    {
        private readonly uint m_nPtBind;

        public GameMsg_S2C_RefreshPtBind(uint ptBind)
            : base((int)GameMsgType.MSG_S2C_RefreshPtBind)
        {
            m_nPtBind = ptBind;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nPtBind);
            return true;
        }
    }

    public class GameMsg_S2C_RefreshLevel : GameMsgBase
    {
        private readonly ushort m_nLevel;

        public GameMsg_S2C_RefreshLevel(ushort level)
            : base((int)GameMsgType.MSG_S2C_RefreshLevel)
        {
            m_nLevel = level;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nLevel);
            return true;
        }
    }

    /// <summary>
    /// The role's experience in its level now.
    /// </summary>
    public class GameMsg_S2C_RefreshExp : GameMsgBase
    {
        private readonly uint m_nExp;

        public GameMsg_S2C_RefreshExp(uint exp)
            : base((int)GameMsgType.MSG_S2C_RefreshExp)
        {
            m_nExp = exp;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nExp);
            return true;
        }
    }
}
