using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Announcement
{
    /// <summary>
    /// Keeps AnnouncementData in step with the server. The server sends the list only when the
    /// version the client asked with is old (MSG_S2C_UpdateAnnouncement); otherwise it answers
    /// MSG_S2C_AnnoucementUpdated and the kept list stands.
    /// </summary>
    public class AnnouncementLogic : BaseLogic
    {
        public AnnouncementLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static AnnouncementLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new AnnouncementLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateAnnouncement, OnUpdateAnnouncement);
        }

        private void OnUpdateAnnouncement(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateAnnouncement update = (GameMsg_S2C_UpdateAnnouncement)msg;
            AnnouncementData.AnnounceVersion = update.m_AnnounceVersion;
            AnnouncementData.ListAnnounce = update.m_ListAnnounce;
        }
    }
}
