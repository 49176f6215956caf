namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// An invitation to a studio, handed to the studio invitation window (UI_Studio_Invitee)
    /// through the message box.
    /// </summary>
    public class StudioInviteeData
    {
        public uint RoomID = 0;
        public uint RoleId = 0;
        public string InviterName = string.Empty;
    }
}
