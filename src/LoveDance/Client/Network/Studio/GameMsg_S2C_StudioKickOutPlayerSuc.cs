/*
 * Decodes the success answer to a kick request; the payload is the kicked role's uint id, read
 * into m_PlayerRoleId, and doDecode always returns true.
 */
namespace LoveDance.Client.Network.Studio
{
    public class GameMsg_S2C_StudioKickOutPlayerSuc : GameMsgBase
    {
        public uint m_PlayerRoleId = 0;

        public GameMsg_S2C_StudioKickOutPlayerSuc()
            : base((int)GameMsgType.MSG_S2C_StudioKickOutPlayerSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PlayerRoleId = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StudioKickOutPlayerSuc();
        }
    }
}
