/*
 * Decodes a guest's arrival by letting the StudioMsgPlayer in m_PlayerInfo read itself from the
 * whole payload; doDecode adds no fields of its own and always returns true, and CreateMsg
 * supplies the empty message.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// A guest came into the studio.
    /// </summary>
    public class GameMsg_S2C_EnterStudioPlayer : GameMsgBase
    {
        public StudioMsgPlayer m_PlayerInfo = new StudioMsgPlayer();

        public GameMsg_S2C_EnterStudioPlayer()
            : base((int)GameMsgType.MSG_S2C_EnterStudioPlayer)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PlayerInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterStudioPlayer();
        }
    }
}
