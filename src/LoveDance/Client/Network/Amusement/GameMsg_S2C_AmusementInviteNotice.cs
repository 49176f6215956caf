/*
 * Decodes a room invitation in this order: the inviter's uint ID, name, VIP flag, ushort VIP
 * level, then the uint room ID and the room name.
 */
namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// A role invites the player into its amusement room.
    /// </summary>
    public class GameMsg_S2C_AmusementInviteNotice : GameMsgBase
    {
        public uint m_nInviterId = 0;
        public string m_strInviterName = string.Empty;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;
        public uint m_nRoomID = 0;
        public string m_strRoomName = string.Empty;

        public GameMsg_S2C_AmusementInviteNotice()
            : base((int)GameMsgType.MSG_S2C_AmusementInviteNotice)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nInviterId = DataIn.GetUInt();
            m_strInviterName = DataIn.GetPerfixString();
            m_bIsVIP = DataIn.GetBool();
            // The VIP level is always read, whatever value the VIP flag has.
            m_nVIPLevel = DataIn.GetUShort();
            m_nRoomID = DataIn.GetUInt();
            m_strRoomName = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AmusementInviteNotice();
        }
    }
}
