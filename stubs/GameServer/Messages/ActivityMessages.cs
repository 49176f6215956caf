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
    /// The board: each day's id, state (SigninState), VIP level (none), gold, bound points and item (none),
    /// then the day count, the days signed, the time and the help text.
    /// </summary>
    public class GameMsg_S2C_GetCheckInInfoResult : GameMsgBase
    {
        public readonly List<byte> m_DayStates = new List<byte>();
        public uint m_nSigned;
        public uint m_nCurTime;
        public string m_strHelpText = string.Empty;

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
                GameMsg_S2C_CheckInSuc.PutReward(DataOut, SigninBoard.Days[i]);
            }
            DataOut.PutUInt((uint)m_DayStates.Count);
            DataOut.PutUInt(m_nSigned);
            DataOut.PutUInt(m_nCurTime);
            DataOut.PutPerfixString(m_strHelpText);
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
        /// The day and its reward.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nDayId);
            PutReward(DataOut, SigninBoard.Days[(int)m_nDayId - 1]);
            return true;
        }

        /// <summary>
        /// A day's gold and bound points, and no item (as RewardItemElem reads it).
        /// </summary>
        public static void PutReward(NetWriteBuffer DataOut, SigninBoard.Day day)
        {
            DataOut.PutUInt(day.Money);
            DataOut.PutUInt(day.BindCoin);
            DataOut.PutUInt(0);
            DataOut.PutUShort(0);
            DataOut.PutInt(0);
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
