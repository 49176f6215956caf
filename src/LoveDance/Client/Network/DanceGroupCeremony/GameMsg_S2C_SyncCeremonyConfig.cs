/*
 * Decodes the ceremony rules in one pass. First come the ceremony's free count, currency type and
 * price, then the same three for praise, then the praise interval. CreateMsg returns an empty
 * instance ready for doDecode.
 */
namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// The ceremony rules: free ceremonies and praises, the price of more (currency type and amount),
    /// and the seconds between two praises.
    /// </summary>
    public class GameMsg_S2C_SyncCeremonyConfig : GameMsgBase
    {
        public byte m_nFreeCeremonyCount = 0;
        public byte m_nCeremonyMoneyType = 0;
        public uint m_nCeremonyMoneyCount = 0;
        public byte m_nFreePraiseCount = 0;
        public byte m_nPraiseMoneyType = 0;
        public uint m_nPraiseMoneyCount = 0;
        public float m_nPraiseDuration = 0;

        public GameMsg_S2C_SyncCeremonyConfig()
            : base((int)GameMsgType.MSG_S2C_SyncCeremonyConfig)
        {
        }

        /// <summary>
        /// Counts and currency types are single bytes (0 to 255) and prices are uints. The order
        /// byte, byte, uint repeats twice before the closing float.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nFreeCeremonyCount = DataIn.GetByte();
            m_nCeremonyMoneyType = DataIn.GetByte();
            m_nCeremonyMoneyCount = DataIn.GetUInt();
            m_nFreePraiseCount = DataIn.GetByte();
            m_nPraiseMoneyType = DataIn.GetByte();
            m_nPraiseMoneyCount = DataIn.GetUInt();
            // The interval is the only float on the wire and is read without conversion.
            m_nPraiseDuration = DataIn.GetFloat();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncCeremonyConfig();
        }
    }
}
