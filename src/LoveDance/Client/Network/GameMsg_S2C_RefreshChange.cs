/*
 * Decodes a single signed int, nChange, from the server's body.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_RefreshChange : GameMsgBase
    {
        /// <summary>
        /// Signed, unlike the uint money fields of the other refresh messages, so a negative value
        /// can be read.
        /// </summary>
        public int nChange = 0;

        public GameMsg_S2C_RefreshChange()
            : base((int)GameMsgType.MSG_S2C_RefreshChange)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The whole body is this one int.
            nChange = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshChange();
        }
    }
}
