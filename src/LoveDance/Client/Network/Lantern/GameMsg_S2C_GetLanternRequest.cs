/*
 * Decodes the inviter's id, name, VIP flag and level, the zone name, and then the main-stage flag
 * with the zone and stage indices. Those last three form the same stage key that
 * GameMsg_C2S_RequestZoneStageInfo sends.
 */
namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// A friend asks the player for help on a lantern stage.
    /// </summary>
    public class GameMsg_S2C_GetLanternRequest : GameMsgBase
    {
        public uint m_InviterId = 0;
        public string m_InviterName = string.Empty;
        public bool m_IsVIP = false;
        public ushort m_VIPLevel = 0;
        public string m_ZoneName = string.Empty;
        public bool m_IsMainStage = false;
        public byte m_ZoneIndex = 0;
        public byte m_StageIndex = 0;

        public GameMsg_S2C_GetLanternRequest()
            : base((int)GameMsgType.MSG_S2C_GetLanternRequest)
        {
        }

        /// <summary>
        /// Fields are read strictly in order and the message holds no counted list, so every
        /// message carries exactly these eight fields.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_InviterId = DataIn.GetUInt();
            m_InviterName = DataIn.GetPerfixString();
            m_IsVIP = DataIn.GetBool();
            m_VIPLevel = DataIn.GetUShort();
            m_ZoneName = DataIn.GetPerfixString();
            m_IsMainStage = DataIn.GetBool();
            m_ZoneIndex = DataIn.GetByte();
            m_StageIndex = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLanternRequest();
        }
    }
}
