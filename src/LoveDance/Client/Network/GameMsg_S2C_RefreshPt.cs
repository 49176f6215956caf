/*
 * Decodes two unsigned ints in order, the current count first and the lifetime total second.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// The player's diamonds now, and all it ever got.
    /// </summary>
    public class GameMsg_S2C_RefreshPt : GameMsgBase
    {
        /// <summary>
        /// The current count; the first value in the body.
        /// </summary>
        public uint nPt = 0;
        public uint m_nMCoinCount = 0;

        public GameMsg_S2C_RefreshPt()
            : base((int)GameMsgType.MSG_S2C_RefreshPt)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Both fields are uints, so swapping these two reads would quietly swap the values
            // with nothing to flag it.
            nPt = DataIn.GetUInt();
            m_nMCoinCount = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshPt();
        }
    }
}
