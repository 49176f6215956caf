namespace LoveDance.Client.Network
{
    /// <summary>
    /// Tells the others in the studio which group pose to play.
    /// </summary>
    public class GameMsg_S2C_NotifyChangeMovement : GameMsgBase
    {
        public byte m_bMovementID = 0;

        public GameMsg_S2C_NotifyChangeMovement()
            : base((int)GameMsgType.MSG_S2C_NotifyChangeMovement)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bMovementID = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyChangeMovement();
        }
    }
}
