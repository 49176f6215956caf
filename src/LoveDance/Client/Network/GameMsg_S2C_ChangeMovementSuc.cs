/*
 * Server reply that a studio group action was bought; its whole body is one byte, the action's id.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// The studio's group action m_bMovementID was bought and is played.
    /// </summary>
    public class GameMsg_S2C_ChangeMovementSuc : GameMsgBase
    {
        public byte m_bMovementID = 0;

        public GameMsg_S2C_ChangeMovementSuc()
            : base((int)GameMsgType.MSG_S2C_ChangeMovementSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The only field read, so action ids fit in 0 to 255.
            m_bMovementID = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeMovementSuc();
        }
    }
}
