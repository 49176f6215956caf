/*
 * Decodes a full announcement set: a version number followed by a ushort-counted list of
 * announcements. Each entry holds an index, title, content, hyperlink type and hot flag, then its
 * own ushort-counted list of icon strings. Every read moves the shared buffer on, so the per-entry
 * order must match the sender's exactly.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The current announcements and their version, sent when the version the client asked with is
    /// old.
    /// </summary>
    public class GameMsg_S2C_UpdateAnnouncement : GameMsgBase
    {
        /// <summary>
        /// The version handlers can keep and send back to learn whether this list is still current.
        /// </summary>
        public uint m_AnnounceVersion = 0;
        public List<CAnnounceInfo> m_ListAnnounce = new List<CAnnounceInfo>();

        public GameMsg_S2C_UpdateAnnouncement()
            : base((int)GameMsgType.MSG_S2C_UpdateAnnouncement)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_AnnounceVersion = DataIn.GetUInt();

            // Cleared so a reused instance does not mix old announcements with new ones.
            m_ListAnnounce.Clear();
            // For example, 2 here followed by a first entry whose icon count is 2 means reading
            // two icon strings before the second entry's index byte.
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                CAnnounceInfo info = new CAnnounceInfo();
                info.m_nIndex = DataIn.GetByte();
                info.m_strAnnounceTitle = DataIn.GetPerfixString();
                info.m_strAnnounceContent = DataIn.GetPerfixString();
                info.m_nHyperlinkType = DataIn.GetByte();
                info.m_bIsHot = DataIn.GetBool();

                // Read after the hot flag; reading it earlier would take the wrong bytes as the
                // count.
                ushort iconCount = DataIn.GetUShort();
                for (int i = 0; i < iconCount; i++)
                {
                    info.m_listIcon.Add(DataIn.GetPerfixString());
                }
                // Added only after its icons are read, so each list entry is complete.
                m_ListAnnounce.Add(info);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateAnnouncement();
        }
    }
}
