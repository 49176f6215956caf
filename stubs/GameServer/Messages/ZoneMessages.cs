// Stand-in of the game server: the world's own messages (Zones.cs). Requests are decoded as the client's
// doEncode writes them, replies encoded as the client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public class GameMsg_C2S_EnterZone : GameMsgBase
    {
        public byte m_nLocation;

        public GameMsg_C2S_EnterZone()
            : base((int)GameMsgType.MSG_C2S_EnterZone)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nLocation = DataIn.GetByte();
            return true;
        }
    }

    public class GameMsg_C2S_GetAnnouncement : GameMsgBase
    {
        public uint m_AnnounceVersion;

        public GameMsg_C2S_GetAnnouncement()
            : base((int)GameMsgType.MSG_C2S_GetAnnouncement)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_AnnounceVersion = DataIn.GetUInt();
            return true;
        }
    }

    public class GameMsg_C2S_SwitchLine : GameMsgBase
    {
        public int m_LineId;

        public GameMsg_C2S_SwitchLine()
            : base((int)GameMsgType.MSG_C2S_SwitchLine)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_LineId = DataIn.GetInt();
            return true;
        }
    }

    public class GameMsg_C2S_UpdateLBSPositon : GameMsgBase
    {
        public float m_fX;
        public float m_fY;

        public GameMsg_C2S_UpdateLBSPositon()
            : base((int)GameMsgType.MSG_C2S_UpdateLBSPositon)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_fX = DataIn.GetFloat();
            m_fY = DataIn.GetFloat();
            return true;
        }
    }

    public class GameMsg_C2S_GetNearbyPlayers : GameMsgBase
    {
        public byte m_LBSGetInfoType;

        public GameMsg_C2S_GetNearbyPlayers()
            : base((int)GameMsgType.MSG_C2S_GetNearbyPlayers)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_LBSGetInfoType = DataIn.GetByte();
            return true;
        }
    }

    /// <summary>
    /// A one-bool state (the first recharge's rewards open, the privilege open).
    /// </summary>
    public class GameMsg_S2C_WorldState : GameMsgBase
    {
        public bool m_bOpen;

        public GameMsg_S2C_WorldState(GameMsgType type)
            : base((int)type)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bOpen);
            return true;
        }
    }

    public class GameMsg_S2C_SyncFirstRechargeGiftState : GameMsg_S2C_WorldState
    {
        public GameMsg_S2C_SyncFirstRechargeGiftState()
            : base(GameMsgType.MSG_S2C_SyncFirstRechargeGiftState)
        {
        }
    }

    public class GameMsg_S2C_SyncRoleRecompenstate : GameMsg_S2C_WorldState
    {
        public GameMsg_S2C_SyncRoleRecompenstate()
            : base(GameMsgType.MSG_S2C_SyncRoleRecompenstate)
        {
        }
    }

    /// <summary>
    /// The role's kept settings: GameSettingType to state.
    /// </summary>
    public class GameMsg_S2C_SendPlayerSetting : GameMsgBase
    {
        public readonly SortedDictionary<byte, byte> m_Options = new SortedDictionary<byte, byte>();

        public GameMsg_S2C_SendPlayerSetting()
            : base((int)GameMsgType.MSG_S2C_SendPlayerSetting)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_Options.Count);
            foreach (KeyValuePair<byte, byte> option in m_Options)
            {
                DataOut.PutByte(option.Key);
                DataOut.PutByte(option.Value);
            }
            return true;
        }
    }

    /// <summary>
    /// The help texts, one puzzle with its pieces' states, the items that fill it (one each, no matune)
    /// and no completion.
    /// </summary>
    public class GameMsg_S2C_GetPuzzleInfoSuc : GameMsgBase
    {
        public string m_strHelpTitle;
        public string m_strHelpContent;
        public int m_nPuzzleID;
        public byte[] m_Pieces;
        public uint m_nNormalItem;
        public uint m_nSpecialItem;

        public GameMsg_S2C_GetPuzzleInfoSuc()
            : base((int)GameMsgType.MSG_S2C_GetPuzzleInfoSuc)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strHelpTitle);
            DataOut.PutPerfixString(m_strHelpContent);
            DataOut.PutUShort(1);
            DataOut.PutInt(m_nPuzzleID);
            DataOut.PutUShort((ushort)m_Pieces.Length);
            foreach (byte piece in m_Pieces)
            {
                DataOut.PutByte(piece);
            }
            DataOut.PutUInt(m_nNormalItem);
            DataOut.PutUShort(1);
            DataOut.PutInt(0);
            DataOut.PutUInt(m_nSpecialItem);
            DataOut.PutUShort(1);
            DataOut.PutInt(0);
            DataOut.PutInt(0);
            return true;
        }
    }

    /// <summary>
    /// The lines: each id, name, roles on it and the most it takes.
    /// </summary>
    public class GameMsg_S2C_LineList : GameMsgBase
    {
        public readonly List<object[]> m_Lines = new List<object[]>();

        public GameMsg_S2C_LineList()
            : base((int)GameMsgType.MSG_S2C_LineList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_Lines.Count);
            foreach (object[] line in m_Lines)
            {
                DataOut.PutInt((int)line[0]);
                DataOut.PutPerfixString((string)line[1]);
                DataOut.PutInt((int)line[2]);
                DataOut.PutInt((int)line[3]);
            }
            return true;
        }
    }

    public class GameMsg_S2C_SwitchLineRes : GameMsgBase
    {
        public byte m_Res;

        public GameMsg_S2C_SwitchLineRes()
            : base((int)GameMsgType.MSG_S2C_SwitchLineRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_Res);
            return true;
        }
    }

    public class GameMsg_S2C_NearbyPlayers : GameMsgBase
    {
        public byte m_nType;
        public readonly List<Role> m_Roles = new List<Role>();

        public GameMsg_S2C_NearbyPlayers()
            : base((int)GameMsgType.MSG_S2C_NearbyPlayers)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            DataOut.PutUShort((ushort)m_Roles.Count);
            foreach (Role role in m_Roles)
            {
                DataOut.PutUInt(role.RoleID);
                DataOut.PutPerfixString(role.Name);
                DataOut.PutByte(role.Sex);
                DataOut.PutFloat(role.Position[0]);
                DataOut.PutFloat(role.Position[1]);
            }
            return true;
        }
    }

    /// <summary>
    /// Trial cards used, the items tried, no reset time.
    /// </summary>
    public class GameMsg_S2C_ExperienceCardInfo : GameMsgBase
    {
        public int m_nUsed;
        public readonly List<uint> m_Items = new List<uint>();

        public GameMsg_S2C_ExperienceCardInfo()
            : base((int)GameMsgType.MSG_S2C_ExperienceCardInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nUsed);
            DataOut.PutUShort((ushort)m_Items.Count);
            foreach (uint item in m_Items)
            {
                DataOut.PutUInt(item);
            }
            DataOut.PutUInt(0);
            return true;
        }
    }

    public class GameMsg_S2C_GetRecompenstateFail : GameMsgBase
    {
        public string m_strError;

        public GameMsg_S2C_GetRecompenstateFail()
            : base((int)GameMsgType.MSG_S2C_GetRecompenstateFail)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strError);
            return true;
        }
    }

    /// <summary>
    /// The privilege's reward taken: the reward window's title and text, the gold and the items.
    /// </summary>
    public class GameMsg_S2C_GetRecompenstateSuc : GameMsgBase
    {
        public string m_strTitle;
        public string m_strContent;
        public Reward m_Reward;

        public GameMsg_S2C_GetRecompenstateSuc()
            : base((int)GameMsgType.MSG_S2C_buyRecompenstateSuc)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strTitle);
            DataOut.PutPerfixString(m_strContent);
            DataOut.PutInt(m_Reward.Money);
            m_Reward.PutItems(DataOut);
            return true;
        }
    }

    /// <summary>
    /// The announcements' version and rows of res/Data/Announcement.txt (index, title, content, hot, link),
    /// no icons.
    /// </summary>
    public class GameMsg_S2C_UpdateAnnouncement : GameMsgBase
    {
        public uint m_nVersion;
        public readonly List<string[]> m_Rows = new List<string[]>();

        public GameMsg_S2C_UpdateAnnouncement()
            : base((int)GameMsgType.MSG_S2C_UpdateAnnouncement)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nVersion);
            DataOut.PutUShort((ushort)m_Rows.Count);
            foreach (string[] row in m_Rows)
            {
                DataOut.PutByte(byte.Parse(row[0]));
                DataOut.PutPerfixString(row[1]);
                DataOut.PutPerfixString(row[2]);
                DataOut.PutByte(byte.Parse(row[4]));
                DataOut.PutBool(row[3] == "1");
                DataOut.PutUShort(0);
            }
            return true;
        }
    }
}
