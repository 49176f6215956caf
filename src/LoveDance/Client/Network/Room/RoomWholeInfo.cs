/*
 * Reads a full room description from a buffer its caller passes in, as a flat run of fields in
 * declared order followed by two ushort-counted lists of RoomMsgPlayer, dancers first and then
 * audience. Every read advances the same buffer, so adding, removing or reordering a read shifts
 * every field after it.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// A room as the server sends it on making or entering it: the room, the music chosen (scene,
    /// music, mode and level), whether the player hosts it, and its dancers and audience.
    /// </summary>
    public class RoomWholeInfo
    {
        public uint m_nRoomID = 0;
        public string m_strRoomName = string.Empty;
        public bool m_bHasPwd = false;
        public string m_strRoomPwd = string.Empty;
        public byte m_nRoomType = 0;
        public byte m_nRoomColor = 0;
        public bool m_bIsHost = false;
        public byte m_nScene = 0;
        public ushort m_nMusic = 0;
        public byte m_nMode = 0;
        public byte m_nLevel = 0;
        public List<RoomMsgPlayer> m_ListDancer = new List<RoomMsgPlayer>();
        public List<RoomMsgPlayer> m_ListAudience = new List<RoomMsgPlayer>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_strRoomName = DataIn.GetPerfixString();
            // The password string is read whether or not m_bHasPwd is set, so it is always present
            // on the wire.
            m_bHasPwd = DataIn.GetBool();
            m_strRoomPwd = DataIn.GetPerfixString();
            m_nRoomType = DataIn.GetByte();
            m_nRoomColor = DataIn.GetByte();
            m_bIsHost = DataIn.GetBool();
            m_nScene = DataIn.GetByte();
            m_nMusic = DataIn.GetUShort();
            m_nMode = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
            // Each list is cleared before filling, so reuse keeps no stale players; counts of 4
            // and 0 give four dancers and no audience.
            m_ListDancer.Clear();
            ushort listDancerCount = DataIn.GetUShort();
            for (int i = 0; i < listDancerCount; i++)
            {
                RoomMsgPlayer item = new RoomMsgPlayer();
                item.doDecode(DataIn);
                m_ListDancer.Add(item);
            }
            m_ListAudience.Clear();
            ushort listAudienceCount = DataIn.GetUShort();
            for (int i = 0; i < listAudienceCount; i++)
            {
                RoomMsgPlayer item = new RoomMsgPlayer();
                item.doDecode(DataIn);
                m_ListAudience.Add(item);
            }
        }
    }
}
