/*
 * Server notice, registered under MSG_S2C_UpdateDanceGroupAnnouncementSuccess, carrying the
 * group's new announcement text, read with GetPerfixString into m_NewAnnounce; the field is an
 * empty string, not null, before decoding.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_S2C_UpdateDanceGroupAnnounce : GameMsgBase
    {
        public string m_NewAnnounce = string.Empty;

        public GameMsg_S2C_UpdateDanceGroupAnnounce()
            : base((int)GameMsgType.MSG_S2C_UpdateDanceGroupAnnouncementSuccess)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_NewAnnounce = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupAnnounce();
        }
    }
}
