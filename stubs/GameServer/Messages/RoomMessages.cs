// Stand-in of the game server: its side of the lobby, the rooms and the matches, decoded and encoded as the
// client's doEncode writes and its doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public class GameMsg_C2S_GetRoomList : GameMsgBase
    {
        public bool m_bAll;
        public byte m_nMode;
        public byte m_nPage;

        public GameMsg_C2S_GetRoomList()
            : base((int)GameMsgType.MSG_C2S_GetRoomList)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bAll = DataIn.GetBool();
            m_nMode = DataIn.GetByte();
            m_nPage = DataIn.GetByte();
            return true;
        }
    }

    public class GameMsg_C2S_CreateRoom : GameMsgBase
    {
        public string m_strRoomName;
        public string m_strRoomPwd;
        public byte m_nRoomType;

        public GameMsg_C2S_CreateRoom()
            : base((int)GameMsgType.MSG_C2S_CreateRoom)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strRoomName = DataIn.GetPerfixString();
            m_strRoomPwd = DataIn.GetPerfixString();
            m_nRoomType = DataIn.GetByte();
            return true;
        }
    }

    /// <summary>
    /// GameMsg_C2S_TryEnterRoom, and GameMsg_C2S_EnterRoom with the password after the room's id.
    /// </summary>
    public class GameMsg_C2S_EnterRoom : GameMsgBase
    {
        public uint m_nRoomID;
        public string m_strRoomPwd = null;
        public bool m_bAudience;

        public GameMsg_C2S_EnterRoom(GameMsgType type)
            : base((int)type)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            if (m_nMsgType == (ushort)GameMsgType.MSG_C2S_EnterRoom)
            {
                m_strRoomPwd = DataIn.GetPerfixString();
            }
            m_bAudience = DataIn.GetBool();
            return true;
        }
    }

    public class GameMsg_C2S_InviteeResponse : GameMsgBase
    {
        public bool m_bAccept;
        public uint m_nRoomID;

        public GameMsg_C2S_InviteeResponse()
            : base((int)GameMsgType.MSG_C2S_InviteeResponse)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bAccept = DataIn.GetBool();
            DataIn.GetByte();
            m_nRoomID = DataIn.GetUInt();
            return true;
        }
    }

    public class GameMsg_C2S_InvitePlayer : GameMsgBase
    {
        public readonly List<uint> m_RoleIDs = new List<uint>();

        public GameMsg_C2S_InvitePlayer()
            : base((int)GameMsgType.MSG_C2S_InvitePlayer)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            DataIn.GetByte();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                m_RoleIDs.Add(DataIn.GetUInt());
            }
            return true;
        }
    }

    public class GameMsg_C2S_ChangeMusicInfo : GameMsgBase
    {
        public byte m_nScene;
        public ushort m_nMusic;
        public byte m_nMode;
        public byte m_nLevel;

        public GameMsg_C2S_ChangeMusicInfo()
            : base((int)GameMsgType.MSG_C2S_ChangeMusicInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nScene = DataIn.GetByte();
            m_nMusic = DataIn.GetUShort();
            m_nMode = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
            return true;
        }
    }

    public class GameMsg_C2S_ReportRoundMark : GameMsgBase
    {
        public byte m_nRound;
        public byte m_nKeyRank;
        public uint m_nMark;
        public readonly List<byte> m_Ranks = new List<byte>();

        public GameMsg_C2S_ReportRoundMark()
            : base((int)GameMsgType.MSG_C2S_ReportRoundMark)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRound = DataIn.GetByte();
            m_nKeyRank = DataIn.GetByte();
            m_nMark = DataIn.GetUInt();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                m_Ranks.Add(DataIn.GetByte());
            }
            return true;
        }
    }

    public class GameMsg_C2S_ReportEffectChange : GameMsgBase
    {
        public uint m_nMark;
        public int m_nComboCount;
        public byte m_nRound;

        public GameMsg_C2S_ReportEffectChange()
            : base((int)GameMsgType.MSG_C2S_ReportEffectChange)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMark = DataIn.GetUInt();
            m_nComboCount = DataIn.GetInt();
            m_nRound = DataIn.GetByte();
            return true;
        }
    }

    /// <summary>
    /// A request of a few bytes (seat type and position, a state, a team...), read in order.
    /// </summary>
    public class GameMsg_C2S_RoomBytes : GameMsgBase
    {
        public readonly byte[] m_Bytes;

        public GameMsg_C2S_RoomBytes(GameMsgType type, int count)
            : base((int)type)
        {
            m_Bytes = new byte[count];
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            for (int i = 0; i < m_Bytes.Length; ++i)
            {
                m_Bytes[i] = DataIn.GetByte();
            }
            return true;
        }
    }

    /// <summary>
    /// A reply of a few bytes (a seat's new state, a team, a quit...), written in order.
    /// </summary>
    public class GameMsg_S2C_RoomBytes : GameMsgBase
    {
        private readonly byte[] m_Bytes;

        public GameMsg_S2C_RoomBytes(GameMsgType type, params byte[] bytes)
            : base((int)type)
        {
            m_Bytes = bytes;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            foreach (byte b in m_Bytes)
            {
                DataOut.PutByte(b);
            }
            return true;
        }
    }

    /// <summary>
    /// A refusal: the tips key the client shows.
    /// </summary>
    public class GameMsg_S2C_RoomError : GameMsgBase
    {
        private readonly string m_strError;

        public GameMsg_S2C_RoomError(GameMsgType type, string error)
            : base((int)type)
        {
            m_strError = error;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strError);
            return true;
        }
    }
}
