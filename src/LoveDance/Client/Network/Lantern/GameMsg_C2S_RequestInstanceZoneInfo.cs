/*
 * Requests a zone's information by writing a bool for main stage and then the zone index as a
 * single byte, in that order.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    public class GameMsg_C2S_RequestInstanceZoneInfo : GameMsgBase
    {
        public bool m_IsMainStage = false;
        public byte m_ZoneIndex = 0;

        public GameMsg_C2S_RequestInstanceZoneInfo()
            : base((int)GameMsgType.MSG_C2S_RequestInstanceZoneInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_IsMainStage);
            DataOut.PutByte(m_ZoneIndex);

            return true;
        }
    }
}
