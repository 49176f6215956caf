/*
 * Decodes instance-zone data, handing the whole body to LanternInstanceZoneInfo.doDecode.
 */
using LoveDance.Client.Network.Lantern;

namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_SendInstanceZoneInfo : GameMsgBase
    {
        /// <summary>
        /// Created along with the message, so each receipt gets its own zone object.
        /// </summary>
        public LanternInstanceZoneInfo m_ZoneInfo = new LanternInstanceZoneInfo();

        public GameMsg_S2C_SendInstanceZoneInfo()
            : base((int)GameMsgType.MSG_S2C_SendInstanceZoneInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Nothing else is read, so the zone info must fill the body.
            m_ZoneInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendInstanceZoneInfo();
        }
    }
}
