/*
 * Decodes a role's VIP state change: the role id as uint, the VIP flag as bool and the VIP level
 * as ushort, read in that order from the buffer.
 */
namespace LoveDance.Client.Network
{
    public class GameMSG_S2C_NotifyRoleVIPInfoChanged : GameMsgBase
    {
        public uint m_nRoleID = 0;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;

        public GameMSG_S2C_NotifyRoleVIPInfoChanged()
            : base((int)GameMsgType.MSG_S2C_NotifyRoleVIPInfoChanged)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // These reads run in the order the server writes the fields, and moving one shifts
            // every field after it.
            m_nRoleID = DataIn.GetUInt();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_NotifyRoleVIPInfoChanged();
        }
    }
}
