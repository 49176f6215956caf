using LoveDance.Client.Common;

namespace LoveDance.Client.Logic.Invite
{
    /// <summary>
    /// An invitation to a dance room, handed to the invitation window (UI_Invitee) through the
    /// message box.
    /// </summary>
    public class InviteeData
    {
        public uint RoomID = 0;
        public SongMode SongMode;
        public string InviterName = string.Empty;
        public uint RoleId = 0;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;
    }
}
