/*
 * Decodes the success answer to changing the studio's state; its one-byte payload goes into
 * m_StudioState, doDecode always returns true, and CreateMsg returns a new instance for decoding.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// The studio's state (StudioState) after the local host changed it.
    /// </summary>
    public class GameMsg_S2C_StudioChangeStateSuc : GameMsgBase
    {
        public byte m_StudioState = 0;

        public GameMsg_S2C_StudioChangeStateSuc()
            : base((int)GameMsgType.MSG_S2C_StudioChangeStateSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StudioState = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StudioChangeStateSuc();
        }
    }
}
