// Stand-in of the game server: its side of the sign-in board, which the client asks for when its role
// enters the world. Requests are decoded as the client's doEncode writes them, replies encoded as the
// client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// A request with no body: the sign-in board, the activities, the fresher quests.
    /// </summary>
    public class GameMsg_C2S_NoBody : GameMsgBase
    {
        public GameMsg_C2S_NoBody(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
    }

    public class GameMsg_C2S_Check : GameMsgBase
    {
        public uint m_nDayId;

        public GameMsg_C2S_Check()
            : base((int)GameMsgType.MSG_C2S_Check)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDayId = DataIn.GetUInt();
            return true;
        }
    }

    /// <summary>
    /// The board: each day's id, state (SigninState), VIP level, money, bound coin and item (none),
    /// then the day count, the days signed, the time and the help text.
    /// </summary>
    public class GameMsg_S2C_GetCheckInInfoResult : GameMsgBase
    {
        public readonly List<byte> m_DayStates = new List<byte>();
        public uint m_nSigned;
        public uint m_nCurTime;

        public GameMsg_S2C_GetCheckInInfoResult()
            : base((int)GameMsgType.MSG_S2C_GetCheckInInfoResult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_DayStates.Count);
            for (int i = 0; i < m_DayStates.Count; ++i)
            {
                DataOut.PutUInt((uint)(i + 1));
                DataOut.PutByte(m_DayStates[i]);
                DataOut.PutUInt(0);
                DataOut.PutUInt(SigninBoard.Money(i + 1));
                DataOut.PutUInt(0);
                DataOut.PutUInt(0);
                DataOut.PutUShort(0);
                DataOut.PutInt(0);
            }
            DataOut.PutUInt((uint)m_DayStates.Count);
            DataOut.PutUInt(m_nSigned);
            DataOut.PutUInt(m_nCurTime);
            DataOut.PutPerfixString("Sign in every day; each day gives more gold.");
            return true;
        }
    }

    public class GameMsg_S2C_CheckInSuc : GameMsgBase
    {
        public uint m_nDayId;

        public GameMsg_S2C_CheckInSuc()
            : base((int)GameMsgType.MSG_S2C_CheckInSuc)
        {
        }

        /// <summary>
        /// The day, its gold, no bound coin, no item.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nDayId);
            DataOut.PutUInt(SigninBoard.Money((int)m_nDayId));
            DataOut.PutUInt(0);
            DataOut.PutUInt(0);
            DataOut.PutUShort(0);
            DataOut.PutInt(0);
            return true;
        }
    }

    public class GameMsg_S2C_CheckInFail : GameMsgBase
    {
        public byte m_ErrorId;

        public GameMsg_S2C_CheckInFail()
            : base((int)GameMsgType.MSG_S2C_CheckInFail)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_ErrorId);
            return true;
        }
    }
}
