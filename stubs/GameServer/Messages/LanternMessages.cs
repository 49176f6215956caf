// Stand-in of the game server: its side of the lantern, decoded as the client's doEncode writes them and
// encoded as its doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public class GameMsg_C2S_RequestInstanceZoneInfo : GameMsgBase
    {
        public bool m_IsMainStage;
        public byte m_ZoneIndex;

        public GameMsg_C2S_RequestInstanceZoneInfo()
            : base((int)GameMsgType.MSG_C2S_RequestInstanceZoneInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_IsMainStage = DataIn.GetBool();
            m_ZoneIndex = DataIn.GetByte();
            return true;
        }
    }

    /// <summary>
    /// A stage of a zone of a plot, as the stage info, the sweep and the entry ask for it.
    /// </summary>
    public class GameMsg_C2S_RequestZoneStageInfo : GameMsgBase
    {
        public bool m_IsMainStage;
        public byte m_ZoneIndex;
        public byte m_StageIndex;

        public GameMsg_C2S_RequestZoneStageInfo(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_IsMainStage = DataIn.GetBool();
            m_ZoneIndex = DataIn.GetByte();
            m_StageIndex = DataIn.GetByte();
            return true;
        }
    }

    public class GameMsg_C2S_QuickFinishParclose : GameMsg_C2S_RequestZoneStageInfo
    {
        public bool m_bIsMainline
        {
            get { return m_IsMainStage; }
        }

        public GameMsg_C2S_QuickFinishParclose()
            : base(GameMsgType.MSG_C2S_QuickFinishParclose)
        {
        }
    }

    public class GameMsg_C2S_RequestLanternStory : GameMsgBase
    {
        public byte m_StoryType;
        public bool m_IsMainStage;
        public byte m_ZoneID;
        public byte m_StageID;

        public GameMsg_C2S_RequestLanternStory()
            : base((int)GameMsgType.MSG_C2S_RequestLanternStory)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StoryType = DataIn.GetByte();
            m_IsMainStage = DataIn.GetBool();
            m_ZoneID = DataIn.GetByte();
            m_StageID = DataIn.GetByte();
            return true;
        }
    }

    /// <summary>
    /// The friends given vitality or taken it from (by its type).
    /// </summary>
    public class GameMsg_C2S_VitFriends : GameMsgBase
    {
        public readonly List<uint> m_Ids = new List<uint>();

        public GameMsg_C2S_VitFriends(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_Ids.Add(DataIn.GetUInt());
            }
            return true;
        }
    }

    /// <summary>
    /// The role's vitality (crystals), the sweep rules, no star dust, help props or pieces, no rank yet.
    /// </summary>
    public class GameMsg_S2C_GetLanternBaseInfoResult : GameMsgBase
    {
        private readonly LanternJourney m_Journey;

        public GameMsg_S2C_GetLanternBaseInfoResult(LanternJourney journey)
            : base((int)GameMsgType.MSG_S2C_GetLanternBaseInfoResult)
        {
            m_Journey = journey;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_Journey.Crystals);
            DataOut.PutInt(LanternJourney.MaxCrystals);
            DataOut.PutFloat(0f);
            DataOut.PutInt(0);
            DataOut.PutPerfixString(string.Empty);
            DataOut.PutBool(false);
            uint stars = 0;
            foreach (byte star in m_Journey.Stars.Values)
            {
                stars += star;
            }
            DataOut.PutUInt(stars);
            DataOut.PutBool(true);
            DataOut.PutUInt(LanternJourney.SweepTicket);
            DataOut.PutUShort(0);
            DataOut.PutUShort(0);
            DataOut.PutUShort(0);
            DataOut.PutInt(0);
            DataOut.PutByte(0);
            DataOut.PutByte(0);
            return true;
        }
    }

    /// <summary>
    /// The zones of the main or the themed plot (each by its first stage), whether open and with a story.
    /// </summary>
    public class GameMsg_S2C_LanternZoneList : GameMsgBase
    {
        public readonly List<LanternStage> m_Zones = new List<LanternStage>();
        public readonly List<bool> m_Open = new List<bool>();
        public readonly List<bool> m_Story = new List<bool>();

        public GameMsg_S2C_LanternZoneList(bool main)
            : base((int)(main ? GameMsgType.MSG_S2C_RequestMainStageListRes : GameMsgType.MSG_S2C_RequestThemedStageListRes))
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_Zones.Count);
            foreach (LanternStage zone in m_Zones)
            {
                DataOut.PutPerfixString(zone.Map);
            }
            DataOut.PutUShort((ushort)m_Zones.Count);
            for (int i = 0; i < m_Zones.Count; i++)
            {
                DataOut.PutByte(m_Zones[i].Zone);
                DataOut.PutPerfixString(m_Zones[i].ZoneName);
                DataOut.PutBool(m_Open[i]);
                DataOut.PutBool(m_Story[i]);
            }
            return true;
        }
    }

    /// <summary>
    /// A zone with its stages: open or not, stars, sweeps and place on the map; the stage to show is the
    /// last open one.
    /// </summary>
    public class GameMsg_S2C_SendInstanceZoneInfo : GameMsgBase
    {
        private readonly List<LanternStage> m_Stages;
        private readonly LanternJourney m_Journey;
        private readonly System.Predicate<LanternStage> m_Open;

        public GameMsg_S2C_SendInstanceZoneInfo(List<LanternStage> stages, LanternJourney journey, System.Predicate<LanternStage> open)
            : base((int)GameMsgType.MSG_S2C_SendInstanceZoneInfo)
        {
            m_Stages = stages;
            m_Journey = journey;
            m_Open = open;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_Stages[0].Zone);
            DataOut.PutPerfixString(m_Stages[0].ZoneName);
            DataOut.PutPerfixString(m_Stages[0].Map);
            LanternStage current = m_Stages.FindLast(m_Open);
            DataOut.PutByte(current.Stage);
            DataOut.PutUShort((ushort)m_Stages.Count);
            foreach (LanternStage stage in m_Stages)
            {
                DataOut.PutByte(stage.Stage);
                DataOut.PutPerfixString(stage.StageName);
                DataOut.PutBool(m_Open(stage));
                DataOut.PutByte(m_Journey.StarsOf(stage));
                DataOut.PutBool(false);
                DataOut.PutUInt(m_Journey.SweepsOf(stage));
                DataOut.PutUInt(LanternJourney.MaxSweeps);
                DataOut.PutFloat(stage.X);
                DataOut.PutFloat(stage.Y);
            }
            return true;
        }
    }

    /// <summary>
    /// A stage's song, mode and level, the stars the role has, its vitality, gold, item and target.
    /// </summary>
    public class GameMsg_S2C_SendZoneStageInfo : GameMsgBase
    {
        private readonly LanternStage m_Stage;
        private readonly byte m_Stars;

        public GameMsg_S2C_SendZoneStageInfo(LanternStage stage, byte stars)
            : base((int)GameMsgType.MSG_S2C_SendZoneStageInfo)
        {
            m_Stage = stage;
            m_Stars = stars;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_Stage.Stage);
            DataOut.PutPerfixString(m_Stage.Song);
            DataOut.PutByte(m_Stage.Mode);
            DataOut.PutByte(m_Stage.Level);
            DataOut.PutByte(m_Stars);
            DataOut.PutBool(false);
            DataOut.PutInt(m_Stage.Crystal);
            DataOut.PutUInt(0);
            DataOut.PutInt(0);
            DataOut.PutInt(m_Stage.Money);
            DataOut.PutUShort(1);
            DataOut.PutUInt(m_Stage.Reward);
            DataOut.PutUShort(1);
            DataOut.PutInt(0);
            DataOut.PutUShort(0);
            DataOut.PutUShort(1);
            DataOut.PutPerfixString(m_Stage.Target);
            return true;
        }
    }

    /// <summary>
    /// A lantern request refused (by its type) with the tips key of why.
    /// </summary>
    public class GameMsg_S2C_LanternError : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_LanternError(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strError);
            return true;
        }
    }

    public class GameMsg_S2C_RequestLanternStoryFail : GameMsgBase
    {
        public byte m_StoryType;

        public GameMsg_S2C_RequestLanternStoryFail()
            : base((int)GameMsgType.MSG_S2C_RequestLanternStoryFail)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_StoryType);
            DataOut.PutPerfixString("Lantern_NoStory");
            return true;
        }
    }

    /// <summary>
    /// A story's speakers (LanternNpc.txt rows; 0, the player, is not one) and its lines.
    /// </summary>
    public class GameMsg_S2C_RequestLanternStoryRes : GameMsgBase
    {
        private readonly GameMsg_C2S_RequestLanternStory m_Request;
        private readonly List<string[]> m_Lines;

        public GameMsg_S2C_RequestLanternStoryRes(GameMsg_C2S_RequestLanternStory request, List<string[]> lines)
            : base((int)GameMsgType.MSG_S2C_RequestLanternStoryRes)
        {
            m_Request = request;
            m_Lines = lines;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_Request.m_StoryType);
            DataOut.PutByte(m_Request.m_ZoneID);
            DataOut.PutByte(m_Request.m_StageID);
            List<byte> npcs = new List<byte>();
            foreach (string[] line in m_Lines)
            {
                byte npc = byte.Parse(line[4]);
                if (npc != 0 && !npcs.Contains(npc))
                {
                    npcs.Add(npc);
                }
            }
            DataOut.PutUShort((ushort)npcs.Count);
            foreach (byte npc in npcs)
            {
                DataOut.PutByte(npc);
            }
            DataOut.PutUShort((ushort)m_Lines.Count);
            foreach (string[] line in m_Lines)
            {
                DataOut.PutByte(byte.Parse(line[4]));
                DataOut.PutPerfixString(line[5]);
            }
            return true;
        }
    }

    /// <summary>
    /// The vitality left after a sweep, the stage's sweeps today, its item and gold.
    /// </summary>
    public class GameMsg_S2C_QuickFinishParcloseSuc : GameMsgBase
    {
        private readonly LanternStage m_Stage;
        private readonly LanternJourney m_Journey;

        public GameMsg_S2C_QuickFinishParcloseSuc(LanternStage stage, LanternJourney journey)
            : base((int)GameMsgType.MSG_S2C_QuickFinishParcloseSuc)
        {
            m_Stage = stage;
            m_Journey = journey;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_Journey.Crystals);
            DataOut.PutUInt(m_Journey.SweepsOf(m_Stage));
            DataOut.PutUShort(1);
            DataOut.PutUInt(m_Stage.Reward);
            DataOut.PutUShort(1);
            DataOut.PutInt(0);
            DataOut.PutUShort(0);
            DataOut.PutInt(m_Stage.Money);
            return true;
        }
    }

    public class GameMsg_S2C_QuickFinishParcloseFail : GameMsgBase
    {
        public byte m_nError;

        public GameMsg_S2C_QuickFinishParcloseFail()
            : base((int)GameMsgType.MSG_S2C_QuickFinishParcloseFail)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nError);
            return true;
        }
    }

    /// <summary>
    /// The crystal trades the role's VIP level allows a day, and those made today (none: the client sends no trade).
    /// </summary>
    public class GameMsg_S2C_GetVipBuyCrystalInfoResult : GameMsgBase
    {
        public int m_nMaxCount;

        public GameMsg_S2C_GetVipBuyCrystalInfoResult()
            : base((int)GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nMaxCount);
            DataOut.PutInt(0);
            return true;
        }
    }

    /// <summary>
    /// Today's vitality rules and what was taken, and each friend: id, name, vitality waiting, given today (1).
    /// </summary>
    public class GameMsg_S2C_GetFriendContactInfoResult : GameMsgBase
    {
        public int m_nGetVitNum;
        public readonly List<object[]> m_Friends = new List<object[]>();

        public GameMsg_S2C_GetFriendContactInfoResult()
            : base((int)GameMsgType.MSG_S2C_GetFriendContactInfoResult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(LanternJourney.DailyMaxGetVit);
            DataOut.PutInt(m_nGetVitNum);
            DataOut.PutInt(LanternJourney.OnceGetVit);
            DataOut.PutInt(LanternJourney.VitResetSeconds);
            DataOut.PutUShort((ushort)m_Friends.Count);
            foreach (object[] friend in m_Friends)
            {
                DataOut.PutUInt((uint)friend[0]);
                DataOut.PutPerfixString((string)friend[1]);
                DataOut.PutInt((int)friend[2]);
                DataOut.PutInt((int)friend[3]);
            }
            return true;
        }
    }

    /// <summary>
    /// The friends vitality was given to or taken from (by its type), then those refused: for a gift their
    /// ids, for a taking each id with its reason.
    /// </summary>
    public class GameMsg_S2C_VitResult : GameMsgBase
    {
        public readonly List<uint> m_Suc = new List<uint>();
        public readonly List<uint> m_Fail = new List<uint>();
        public readonly Dictionary<uint, ushort> m_Refused = new Dictionary<uint, ushort>();

        public GameMsg_S2C_VitResult(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_Suc.Count);
            foreach (uint id in m_Suc)
            {
                DataOut.PutUInt(id);
            }
            if (m_nMsgType == (ushort)GameMsgType.MSG_S2C_GiveVitToFriendResult)
            {
                DataOut.PutUShort((ushort)m_Fail.Count);
                foreach (uint id in m_Fail)
                {
                    DataOut.PutUInt(id);
                }
                return true;
            }
            DataOut.PutUShort((ushort)m_Refused.Count);
            foreach (KeyValuePair<uint, ushort> refused in m_Refused)
            {
                DataOut.PutUInt(refused.Key);
                DataOut.PutUShort(refused.Value);
            }
            return true;
        }
    }

    /// <summary>
    /// A friend gave the role vitality.
    /// </summary>
    public class GameMsg_S2C_GiveVitToFriendNotice : GameMsgBase
    {
        private readonly Role m_Giver;

        public GameMsg_S2C_GiveVitToFriendNotice(Role giver)
            : base((int)GameMsgType.MSG_S2C_GiveVitToFriendNotice)
        {
            m_Giver = giver;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_Giver.RoleID);
            DataOut.PutPerfixString(m_Giver.Name);
            DataOut.PutInt(LanternJourney.OnceGetVit);
            return true;
        }
    }

    /// <summary>
    /// The role's vitality now, none coming back by time.
    /// </summary>
    public class GameMsg_S2C_CrystalRecover : GameMsgBase
    {
        private readonly int m_nCrystals;

        public GameMsg_S2C_CrystalRecover(int crystals)
            : base((int)GameMsgType.MSG_S2C_CrystalRecover)
        {
            m_nCrystals = crystals;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nCrystals);
            DataOut.PutInt(0);
            return true;
        }
    }
}
