/*
 * Decodes the type ID of the removed desire item as one unsigned int.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_RemoveDesireSuc : GameMsgBase
    {
        /// <summary>
        /// Zero until decoded.
        /// </summary>
        public uint m_nTypeID = 0;

        public GameMsg_S2C_RemoveDesireSuc()
            : base((int)GameMsgType.MSG_S2C_RemoveDesireSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // This read is the whole body.
            m_nTypeID = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveDesireSuc();
        }
    }
}
