/*
 * Client request to update the dance group announcement. doEncode writes m_strAnnouncement as one
 * string, sent empty if never set.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_UpdateDanceGroupAnnouncement : GameMsgBase
    {
        public string m_strAnnouncement = string.Empty;

        public GameMsg_C2S_UpdateDanceGroupAnnouncement()
            : base((int)GameMsgType.MSG_C2S_UpdateDanceGroupAnnouncement)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strAnnouncement);

            return true;
        }
    }
}
