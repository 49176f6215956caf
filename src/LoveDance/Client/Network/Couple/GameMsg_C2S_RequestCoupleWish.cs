namespace LoveDance.Client.Network.Couple
{
    /// <summary>
    /// Asks for the wish list of m_TargetId, from which a divorce gift is chosen.
    /// </summary>
    public class GameMsg_C2S_RequestCoupleWish : GameMsgBase
    {
        public uint m_TargetId = 0;

        public GameMsg_C2S_RequestCoupleWish()
            : base((int)GameMsgType.MSG_C2S_RequestCoupleWish)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_TargetId);

            return true;
        }
    }
}
