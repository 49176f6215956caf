/*
 * Decodes an invitation notice: the inviter's id, name and VIP state, then the room id and its
 * song mode, always read in this fixed order.
 */
namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// A role invites the player into its room.
    /// </summary>
    public class GameMsg_S2C_InviteeNotice : GameMsgBase
    {
        public uint m_nInviterId = 0;
        public string m_strInviterName = string.Empty;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;
        public uint m_nRoomID = 0;
        public byte m_nSongMode = 0;

        public GameMsg_S2C_InviteeNotice()
            : base((int)GameMsgType.MSG_S2C_InviteeNotice)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nInviterId = DataIn.GetUInt();
            m_strInviterName = DataIn.GetPerfixString();
            m_bIsVIP = DataIn.GetBool();
            // The VIP level is read whether or not m_bIsVIP is set, so both fields always take
            // space in the message.
            m_nVIPLevel = DataIn.GetUShort();
            m_nRoomID = DataIn.GetUInt();
            m_nSongMode = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteeNotice();
        }
    }
}
