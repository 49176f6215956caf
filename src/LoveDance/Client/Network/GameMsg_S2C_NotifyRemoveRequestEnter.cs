namespace LoveDance.Client.Network
{
    /// <summary>
    /// The request of role m_nRoleID to join the player's dance group was answered or withdrawn.
    /// </summary>
    public class GameMsg_S2C_NotifyRemoveRequestEnter : GameMsgBase
    {
        public uint m_nRoleID = 0;

        public GameMsg_S2C_NotifyRemoveRequestEnter()
            : base((int)GameMsgType.MSG_S2C_ReplyRequestEnterDanceGroup)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyRemoveRequestEnter();
        }
    }
}
