// Stand-in of the game server: its side of the chat and friend messages. Requests are decoded as the
// client's doEncode writes them, replies encoded as the client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public class GameMsg_C2S_Chat : GameMsgBase
    {
        public uint m_nSenderRoleID;
        public uint m_nRecvRoleID;
        public byte m_nColor;
        public byte m_nChannel;
        public string m_strText;
        public bool m_bIsVoice;
        public int m_nHornType;
        public bool m_bAutoSpeech;

        public GameMsg_C2S_Chat()
            : base((int)GameMsgType.MSG_C2S_Chat)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSenderRoleID = DataIn.GetUInt();
            m_nRecvRoleID = DataIn.GetUInt();
            m_nColor = DataIn.GetByte();
            m_nChannel = DataIn.GetByte();
            m_strText = DataIn.GetPerfixString();
            m_bIsVoice = DataIn.GetBool();
            m_nHornType = DataIn.GetInt();
            m_bAutoSpeech = DataIn.GetBool();
            return true;
        }
    }

    /// <summary>
    /// The requests that name one role (add to the black list, ask to be friends, accept, refuse, remove,
    /// view its card...).
    /// </summary>
    public class GameMsg_C2S_RoleID : GameMsgBase
    {
        public uint m_nRoleID;

        public GameMsg_C2S_RoleID(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            return true;
        }
    }

    /// <summary>
    /// The requests of one byte: a temporary list's type, the nearby players' load type.
    /// </summary>
    public class GameMsg_C2S_Byte : GameMsgBase
    {
        public byte m_nValue;

        public GameMsg_C2S_Byte(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nValue = DataIn.GetByte();
            return true;
        }
    }

    public class GameMsg_C2S_FindPlayer : GameMsgBase
    {
        public byte m_nFindFriendTypeIndex;
        public uint m_nFindRoleID;
        public string m_strFindRoleName;

        public GameMsg_C2S_FindPlayer()
            : base((int)GameMsgType.MSG_C2S_FindPlayer)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nFindFriendTypeIndex = DataIn.GetByte();
            m_nFindRoleID = DataIn.GetUInt();
            m_strFindRoleName = DataIn.GetPerfixString();
            return true;
        }
    }

    /// <summary>
    /// A chat line on a channel, or the sender's own whisper as delivered (MSG_S2C_Whisper: to whom).
    /// </summary>
    public class GameMsg_S2C_Chat : GameMsgBase
    {
        public byte m_nChannel;
        public Role m_Sender;
        public Role m_Receiver;
        public string m_strText;
        public bool m_bIsVoice;

        public GameMsg_S2C_Chat()
            : base((int)GameMsgType.MSG_S2C_Chat)
        {
        }

        public GameMsg_S2C_Chat(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (m_nMsgType == (ushort)GameMsgType.MSG_S2C_Whisper)
            {
                DataOut.PutUInt(m_Receiver.RoleID);
                DataOut.PutPerfixString(m_Receiver.Name);
                DataOut.PutPerfixString(m_strText);
                DataOut.PutByte(m_Sender.Sex);
                DataOut.PutBool(m_bIsVoice);
                DataOut.PutBool(false);
                DataOut.PutUShort(0);
                return true;
            }
            DataOut.PutByte(m_nChannel);
            DataOut.PutByte(0);
            DataOut.PutUInt(m_Sender.RoleID);
            DataOut.PutPerfixString(m_Sender.Name);
            DataOut.PutUInt(m_Receiver != null ? m_Receiver.RoleID : 0);
            DataOut.PutPerfixString(m_Receiver != null ? m_Receiver.Name : string.Empty);
            DataOut.PutPerfixString(m_strText);
            DataOut.PutByte(m_Sender.Sex);
            DataOut.PutBool(m_bIsVoice);
            DataOut.PutBool(false);
            DataOut.PutUShort(0);
            return true;
        }
    }

    /// <summary>
    /// A role as the friend messages carry it (the client's FriendMsgInfo), with its online state
    /// (FriendMsgOnlineInfo) where the message reads it.
    /// </summary>
    public class FriendEntry
    {
        public Role Role;
        public byte Relation;
        public bool Online;

        public void Encode(NetWriteBuffer DataOut, bool withOnline)
        {
            DataOut.PutUInt(Role.RoleID);
            DataOut.PutPerfixString(Role.Name);
            DataOut.PutByte(Role.Sex);
            DataOut.PutUShort(Role.Level);
            Role.PutVip(DataOut);
            DataOut.PutByte(Relation);
            if (withOnline)
            {
                DataOut.PutByte(0);
                DataOut.PutBool(Online);
            }
        }
    }

    /// <summary>
    /// One role: an application accepted (both sides), a role black-listed, a friend's online state
    /// (UpdateFriendListNotifyOnline, with it), a friend application (with how they call each other and
    /// whether it goes to the message box).
    /// </summary>
    public class GameMsg_S2C_FriendEntry : GameMsgBase
    {
        public FriendEntry m_Entry;

        public GameMsg_S2C_FriendEntry(GameMsgType msgType, FriendEntry entry)
            : base((int)msgType)
        {
            m_Entry = entry;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_Entry.Encode(DataOut, m_nMsgType == (ushort)GameMsgType.MSG_S2C_UpdateFriendListNotifyOnline);
            if (m_nMsgType == (ushort)GameMsgType.MSG_S2C_FriendApplication)
            {
                DataOut.PutByte(0);
                DataOut.PutByte(0);
                DataOut.PutBool(true);
            }
            return true;
        }
    }

    /// <summary>
    /// A list of roles with their online state: the friends (GetFrindInfoListResult), the black list sent
    /// at login (BlackList), a search's result (FindPlayerResult); with the list's type first for a
    /// temporary list, with its count only for the black list's online info.
    /// </summary>
    public class GameMsg_S2C_FriendList : GameMsgBase
    {
        public readonly List<FriendEntry> m_Entries = new List<FriendEntry>();
        public byte m_nListType;

        public GameMsg_S2C_FriendList(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (m_nMsgType == (ushort)GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc)
            {
                DataOut.PutByte(m_nListType);
            }
            DataOut.PutUShort((ushort)m_Entries.Count);
            foreach (FriendEntry entry in m_Entries)
            {
                entry.Encode(DataOut, true);
            }
            return true;
        }
    }

    /// <summary>
    /// A reply of one string: a failure's tips key, or the name an application went to (SendFriendApplySuc);
    /// a search's failure adds its cool-down seconds.
    /// </summary>
    public class GameMsg_S2C_Text : GameMsgBase
    {
        public string m_strText;

        public GameMsg_S2C_Text(GameMsgType msgType, string text)
            : base((int)msgType)
        {
            m_strText = text;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strText);
            if (m_nMsgType == (ushort)GameMsgType.MSG_S2C_FindPlayerFail)
            {
                DataOut.PutInt(0);
            }
            return true;
        }
    }

    /// <summary>
    /// A reply of one number: a role taken off a list (RemoveBlackListSuc, DeleteFriend_Suc, and to that
    /// role DelFriendNotifyOnline), the red envelopes a role can open (UpdateRedEnvelopeNum).
    /// </summary>
    public class GameMsg_S2C_UInt : GameMsgBase
    {
        public uint m_nValue;

        public GameMsg_S2C_UInt(GameMsgType msgType, uint value)
            : base((int)msgType)
        {
            m_nValue = value;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nValue);
            return true;
        }
    }
}

namespace GameServer
{
    /// <summary>
    /// Another role's card (the client's PlayerCardInfo): its name, sex, VIP, constellation, level and
    /// experience, signature, the line it is on, its dance group and couple, the clothes it wears, its wishes,
    /// no achievements, the medals it wears, its items as at login, its genes and no pet.
    /// </summary>
    public class GameMsg_S2C_OtherPlayerInfo : GameMsgBase
    {
        public Role m_Role;
        public DanceGroup m_Group;
        public byte[] m_Items;
        public byte[] m_Genes;

        public GameMsg_S2C_OtherPlayerInfo()
            : base((int)GameMsgType.MSG_S2C_OtherPlayerInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_Role.RoleID);
            DataOut.PutPerfixString(m_Role.Name);
            DataOut.PutByte(m_Role.Sex);
            m_Role.PutVip(DataOut);
            DataOut.PutByte(0);
            DataOut.PutByte(m_Role.Constellation);
            DataOut.PutUShort(m_Role.Level);
            DataOut.PutUInt(m_Role.Exp);
            DataOut.PutPerfixString(m_Role.Signature);
            DataOut.PutPerfixString(World.LineName(m_Role.LineID));
            DataOut.PutInt(0);
            DataOut.PutByte(0);
            DataOut.PutUInt(m_Group != null ? m_Group.ID : 0);
            DataOut.PutPerfixString(m_Group != null ? m_Group.Name : string.Empty);
            Couple pair = m_Role.Couple;
            DataOut.PutUInt(pair != null ? pair.Partner(m_Role.RoleID) : 0);
            DataOut.PutPerfixString(pair != null ? pair.Other(m_Role).Name : string.Empty);
            DataOut.PutUInt(pair != null ? pair.Date : 0);
            DataOut.PutUInt(pair != null ? pair.WeddingDate : 0);
            DataOut.PutUInt(pair != null ? pair.SmallRoleID : 0);
            List<uint> equips = new List<uint>();
            foreach (RoleItem item in m_Role.Items)
            {
                if (item.IsEquip && item.Column == (ushort)LoveDance.Client.Common.Item_Column.ItemPlayerColumn_ClothCapsule)
                {
                    equips.Add(item.Type);
                }
            }
            DataOut.PutUShort((ushort)equips.Count);
            foreach (uint type in equips)
            {
                DataOut.PutUInt(type);
            }
            DataOut.PutUShort((ushort)m_Role.Wishes.Count);
            foreach (uint wish in m_Role.Wishes)
            {
                DataOut.PutUInt(wish);
            }
            DataOut.PutUShort(0);
            DataOut.PutUInt(0);
            // the medals it wears, as worn and as shown
            Medal.PutWorn(DataOut, m_Role);
            Medal.PutWorn(DataOut, m_Role);
            DataOut.PutUShort((ushort)m_Items.Length);
            DataOut.PutBytes(m_Items);
            DataOut.PutUShort((ushort)m_Genes.Length);
            DataOut.PutBytes(m_Genes);
            DataOut.PutBool(false);
            return true;
        }
    }
}
