/*
 * Builds the client-to-server message whose whole body is one byte, the pose id the caller sets
 * before encoding.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// The group pose the studio should play.
    /// </summary>
    public class GameMsg_C2S_ChangeMovement : GameMsgBase
    {
        public byte m_bMovementID = 0;

        public GameMsg_C2S_ChangeMovement()
            : base((int)GameMsgType.MSG_C2S_ChangeMovement)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Only this byte is written here; the frame's length and type come before the body,
            // outside doEncode.
            DataOut.PutByte(m_bMovementID);

            return true;
        }
    }
}
