/*
 * Decodes a guest's state change as a uint role id followed by one state byte, read in that order;
 * doDecode always returns true, and CreateMsg returns a fresh instance with both fields at 0.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// A guest's new state in the studio.
    /// </summary>
    public class GameMsg_S2C_NotifyStudioPlayerState : GameMsgBase
    {
        public uint m_nRoleID = 0;
        public byte m_nRoleState = 0;

        public GameMsg_S2C_NotifyStudioPlayerState()
            : base((int)GameMsgType.MSG_S2C_NotifyStudioPlayerState)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nRoleState = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyStudioPlayerState();
        }
    }
}
