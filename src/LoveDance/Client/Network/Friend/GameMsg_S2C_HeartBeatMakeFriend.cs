/*
 * Decodes the partner's id, name, sex, VIP flag and VIP level from the buffer in that fixed order
 * and keeps them in public fields for the handler to read.
 */
namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// The player's heart-beat partner, offered as a friend.
    /// </summary>
    public class GameMsg_S2C_HeartBeatMakeFriend : GameMsgBase
    {
        public uint m_PartnerID = 0;
        public string m_PartnerName = string.Empty;
        public byte m_PartnerSex = 0;
        public bool m_PartnerIsVIP = false;
        public ushort m_PartnerVIPLev = 0;

        public GameMsg_S2C_HeartBeatMakeFriend()
            : base((int)GameMsgType.MSG_S2C_HeartBeatMakeFriend)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The reads must stay in the order the server writes them: id as uint, name via
            // GetPerfixString, sex as byte, VIP flag as bool, VIP level as ushort.
            m_PartnerID = DataIn.GetUInt();
            m_PartnerName = DataIn.GetPerfixString();
            m_PartnerSex = DataIn.GetByte();
            m_PartnerIsVIP = DataIn.GetBool();
            m_PartnerVIPLev = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_HeartBeatMakeFriend();
        }
    }
}
