// Stand-in of the game server: the messages of the activity centre and the fresher (sign-in) gift. Requests are
// decoded as the client's doEncode writes them, replies encoded as the client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// A request whose body is one byte: the stage (level or index) of an activity's reward, the day of the
    /// fresher gift.
    /// </summary>
    public class GameMsg_C2S_Level : GameMsgBase
    {
        public byte m_nLevel;

        public GameMsg_C2S_Level(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nLevel = DataIn.GetByte();
            return true;
        }
    }

    /// <summary>
    /// A reply with no body.
    /// </summary>
    public class GameMsg_S2C_NoBody : GameMsgBase
    {
        public GameMsg_S2C_NoBody(GameMsgType msgType)
            : base((int)msgType)
        {
        }
    }

    /// <summary>
    /// A reply that carries one text: the reason a request failed (a text or a tips key, as its handler reads it).
    /// </summary>
    public class GameMsg_S2C_Error : GameMsgBase
    {
        public string m_strError;

        public GameMsg_S2C_Error(GameMsgType msgType, string error)
            : base((int)msgType)
        {
            m_strError = error;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strError);
            return true;
        }
    }

    /// <summary>
    /// A reply that carries the stage taken: a byte, or an int where the client reads one.
    /// </summary>
    public class GameMsg_S2C_Level : GameMsgBase
    {
        public int m_nLevel;
        public bool m_bInt;

        public GameMsg_S2C_Level(GameMsgType msgType, int level, bool isInt)
            : base((int)msgType)
        {
            m_nLevel = level;
            m_bInt = isInt;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (m_bInt)
            {
                DataOut.PutInt(m_nLevel);
            }
            else
            {
                DataOut.PutByte((byte)m_nLevel);
            }
            return true;
        }
    }

    /// <summary>
    /// The online-time reward taken: the stage taken, the stage now counted (0 when none is left) and the
    /// seconds it still needs.
    /// </summary>
    public class GameMsg_S2C_GetOnlineRewardSuc : GameMsgBase
    {
        public ushort m_nIndex;
        public ushort m_nNextIndex;
        public uint m_nRemain;

        public GameMsg_S2C_GetOnlineRewardSuc()
            : base((int)GameMsgType.MSG_S2C_GetOnlineRewardSuc)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nIndex);
            DataOut.PutUShort(m_nNextIndex);
            DataOut.PutUInt(m_nRemain);
            return true;
        }
    }

    /// <summary>
    /// A reply whose body the server wrote as the client's doDecode reads it (the activities, the activeness, the pets, the dance groups).
    /// </summary>
    public class GameMsg_S2C_Body : GameMsgBase
    {
        public NetWriteBuffer m_Body;

        public GameMsg_S2C_Body(GameMsgType msgType, NetWriteBuffer body)
            : base((int)msgType)
        {
            m_Body = body;
        }

        /// <summary>
        /// The body written by the sender (the pets', the dance groups').
        /// </summary>
        public GameMsg_S2C_Body(GameMsgType msgType, System.Action<NetWriteBuffer> write)
            : this(msgType, new NetWriteBuffer())
        {
            write(m_Body);
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBytes(m_Body.ToArray());
            return true;
        }
    }

    /// <summary>
    /// The fresher gift of a day taken: the day, as GameMsg_S2C_GetFresherRewardSuc reads it.
    /// </summary>
    public class GameMsg_S2C_GetFresherRewardSuc : GameMsgBase
    {
        public byte m_nID;

        public GameMsg_S2C_GetFresherRewardSuc(byte id)
            : base((int)GameMsgType.MSG_S2C_GetFresherRewardSuc)
        {
            m_nID = id;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nID);
            return true;
        }
    }

    public class GameMsg_C2S_GetActivenessReward : GameMsgBase
    {
        public ushort Index;

        public GameMsg_C2S_GetActivenessReward()
            : base((int)GameMsgType.MSG_C2S_GetActivenessReward)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            Index = DataIn.GetUShort();
            return true;
        }
    }

    /// <summary>
    /// A request whose body is a quest's id.
    /// </summary>
    public class GameMsg_C2S_QuestID : GameMsgBase
    {
        public ushort m_nQuestID;

        public GameMsg_C2S_QuestID(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuestID = DataIn.GetUShort();
            return true;
        }
    }
}
