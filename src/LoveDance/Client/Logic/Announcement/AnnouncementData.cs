using System.Collections.Generic;

namespace LoveDance.Client.Logic.Announcement
{
    /// <summary>
    /// The announcements the server sent last and their version; a request sends the version so
    /// the server sends the list only when it changed.
    /// </summary>
    public static class AnnouncementData
    {
        public static uint AnnounceVersion = 0;
        public static List<CAnnounceInfo> ListAnnounce = new List<CAnnounceInfo>();
    }
}
