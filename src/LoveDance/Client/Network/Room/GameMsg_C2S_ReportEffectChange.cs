/*
 * Carries the client's report of a combo-bonus change and writes mark, combo count, round, check
 * key and room type in that order. The four-argument constructor chains to the parameterless one
 * so the message type is still set, but it leaves m_nRoomType at 0.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The player's combo bonus changed: the mark so far, the combo count and the round, with the
    /// room's check key.
    /// </summary>
    public class GameMsg_C2S_ReportEffectChange : GameMsgBase
    {
        public uint m_nMark = 0;
        public int m_nComboCount = 0;
        public byte m_nRound = 0;
        public string m_strMD5Code = string.Empty;
        /// <summary>
        /// Not set by the four-argument constructor, so callers must assign it before doEncode or
        /// the server reads room type 0.
        /// </summary>
        public byte m_nRoomType = 0;

        public GameMsg_C2S_ReportEffectChange()
            : base((int)GameMsgType.MSG_C2S_ReportEffectChange)
        {
        }

        public GameMsg_C2S_ReportEffectChange(uint mark, int comboCount, byte round, string md5Code)
            : this()
        {
            m_nMark = mark;
            m_nComboCount = comboCount;
            m_nRound = round;
            m_strMD5Code = md5Code;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMark);
            DataOut.PutInt(m_nComboCount);
            DataOut.PutByte(m_nRound);
            // Written as a length-prefixed string; the field order here must match the order the
            // server reads.
            DataOut.PutPerfixString(m_strMD5Code);
            DataOut.PutByte(m_nRoomType);

            return true;
        }
    }
}
