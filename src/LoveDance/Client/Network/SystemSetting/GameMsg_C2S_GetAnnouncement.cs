using LoveDance.Client.Network;

namespace LoveDance.Client.Network.SystemSetting
{
    /// <summary>
    /// The announcements are sent back only when m_AnnounceVersion is not the current version.
    /// </summary>
    public class GameMsg_C2S_GetAnnouncement : GameMsgBase
    {
        public uint m_AnnounceVersion = 0;

        public GameMsg_C2S_GetAnnouncement()
            : base((int)GameMsgType.MSG_C2S_GetAnnouncement)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_AnnounceVersion);

            return true;
        }
    }
}
