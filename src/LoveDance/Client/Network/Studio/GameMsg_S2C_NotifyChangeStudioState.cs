/*
 * Decodes a studio state change notice whose payload is one byte stored in m_StudioState; doDecode
 * never reports failure, and CreateMsg returns a new instance to decode into.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// The host changed the studio's state (StudioState).
    /// </summary>
    public class GameMsg_S2C_NotifyChangeStudioState : GameMsgBase
    {
        public byte m_StudioState = 0;

        public GameMsg_S2C_NotifyChangeStudioState()
            : base((int)GameMsgType.MSG_S2C_NotifyChangeStudioState)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StudioState = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyChangeStudioState();
        }
    }
}
