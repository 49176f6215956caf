/*
 * Decodes the role's level as a single ushort.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_RefreshLevel : GameMsgBase
    {
        /// <summary>
        /// A ushort, so levels read range from 0 to 65535.
        /// </summary>
        public ushort nLevel = 0;

        public GameMsg_S2C_RefreshLevel()
            : base((int)GameMsgType.MSG_S2C_RefreshLevel)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // This read is the whole body.
            nLevel = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshLevel();
        }
    }
}
