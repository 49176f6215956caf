/*
 * Decodes the player's transformation ID as one ushort. It registers under
 * MSG_S2C_TransformIDRefresh, whose word order differs from the class name.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// The player's transformation now (0: none).
    /// </summary>
    public class GameMsg_S2C_RefreshTransformID : GameMsgBase
    {
        /// <summary>
        /// A ushort, so IDs range over 0–65535 with 0 meaning none.
        /// </summary>
        public ushort m_TransformID = 0;

        public GameMsg_S2C_RefreshTransformID()
            : base((int)GameMsgType.MSG_S2C_TransformIDRefresh)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The whole body is this single read.
            m_TransformID = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshTransformID();
        }
    }
}
