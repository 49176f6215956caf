/*
 * Decodes a lantern story. doDecode reads three byte headers, then a counted list of NPC bytes,
 * then a counted list of LanternStroyInfo lines. Both lists are cleared before filling, so a
 * reused instance holds only the new story.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// A lantern story to tell (its type, a LanternFrom, and the zone and stage it belongs to): the
    /// NPCs in it and its lines.
    /// </summary>
    public class GameMsg_S2C_RequestLanternStoryRes : GameMsgBase
    {
        public byte m_StoryType = 0;
        public byte m_ZoneID = 0;
        public byte m_StageID = 0;
        public List<byte> m_NpcList = new List<byte>();
        public List<LanternStroyInfo> m_LineList = new List<LanternStroyInfo>();

        public GameMsg_S2C_RequestLanternStoryRes()
            : base((int)GameMsgType.MSG_S2C_RequestLanternStoryRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StoryType = DataIn.GetByte();
            m_ZoneID = DataIn.GetByte();
            m_StageID = DataIn.GetByte();
            m_NpcList.Clear();
            // Each NPC entry is a single byte read directly, not a record. For example, a count of
            // 2 is followed by two GetByte values.
            ushort npcCount = DataIn.GetUShort();
            for (int i = 0; i < npcCount; i++)
            {
                m_NpcList.Add(DataIn.GetByte());
            }
            m_LineList.Clear();
            // The line count is read only after every NPC byte. Each LanternStroyInfo then decodes
            // its own fields, so the lines keep the order they were sent in.
            ushort lineCount = DataIn.GetUShort();
            for (int i = 0; i < lineCount; i++)
            {
                LanternStroyInfo item = new LanternStroyInfo();
                item.doDecode(DataIn);
                m_LineList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestLanternStoryRes();
        }
    }
}
