// Stand-in of the game server: its side of the luck draw's and the magic array's requests (the replies are written in
// LuckDraw.cs and MagicArray.cs as the client's doDecode reads them).
using LoveDance.Client.Network;

namespace GameServer
{
    public class GameMsg_C2S_DoLuckDraw : GameMsgBase
    {
        public short m_CurVersion;
        public short m_LuckCounts;

        public GameMsg_C2S_DoLuckDraw()
            : base((int)GameMsgType.MSG_C2S_DoLuckDraw)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurVersion = DataIn.GetShort();
            m_LuckCounts = DataIn.GetShort();
            return true;
        }
    }

    public class GameMsg_C2S_DoLuckExchange : GameMsgBase
    {
        public int m_Index;

        public GameMsg_C2S_DoLuckExchange()
            : base((int)GameMsgType.MSG_C2S_DoLuckExchange)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Index = DataIn.GetInt();
            return true;
        }
    }

    public class GameMsg_C2S_RequestCallMagicArray : GameMsgBase
    {
        public byte m_nCallType;
        public ushort m_nIndex;

        public GameMsg_C2S_RequestCallMagicArray()
            : base((int)GameMsgType.MSG_C2S_RequestCallMagicArray)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCallType = DataIn.GetByte();
            m_nIndex = DataIn.GetUShort();
            return true;
        }
    }

    public class GameMsg_C2S_RequestPreviewReward : GameMsgBase
    {
        public ushort m_nIndex;
        public byte m_nLevel;
        public int m_nPage;
        public int m_nCount;

        public GameMsg_C2S_RequestPreviewReward()
            : base((int)GameMsgType.MSG_C2S_RequestPreviewReward)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetUShort();
            m_nLevel = DataIn.GetByte();
            m_nPage = DataIn.GetInt();
            m_nCount = DataIn.GetInt();
            return true;
        }
    }
}
