/*
 * Decodes one dancer's round result: doDecode reads five values in a fixed order into the fields
 * and always returns true, and CreateMsg supplies the empty instance.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// Another dancer's round result: position, round, mark so far, combo count and the round's
    /// BeatResultRank.
    /// </summary>
    public class GameMsg_S2C_SyncRoundMark : GameMsgBase
    {
        public byte m_nDancerPos = 0;
        public byte m_nRound = 0;
        public uint m_nMark = 0;
        public ushort m_nSpecial = 0;
        public byte m_nRank = 0;

        public GameMsg_S2C_SyncRoundMark()
            : base((int)GameMsgType.MSG_S2C_SyncRoundMark)
        {
        }

        /// <summary>
        /// Fields come in wire order: position, round, mark, m_nSpecial, rank. The mark is read as
        /// a uint and m_nSpecial as a ushort, so reading either at another width would shift every
        /// later field.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDancerPos = DataIn.GetByte();
            m_nRound = DataIn.GetByte();
            m_nMark = DataIn.GetUInt();
            m_nSpecial = DataIn.GetUShort();
            m_nRank = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncRoundMark();
        }
    }
}
