/*
 * doDecode reads four fields in wire order: a byte scene, a ushort music ID, then mode and level
 * as single bytes. Reading them in any other order would misplace every field after the first.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// The room's music changed: scene, music, mode (a SongMode), level (a SongLevel).
    /// </summary>
    public class GameMsg_S2C_ChangeMusicInfoSuc : GameMsgBase
    {
        public byte m_nScene = 0;
        /// <summary>
        /// This is a ushort, so music IDs run from 0 to 65535, unlike the one-byte scene, mode and
        /// level.
        /// </summary>
        public ushort m_nMusic = 0;
        public byte m_nMode = 0;
        public byte m_nLevel = 0;

        public GameMsg_S2C_ChangeMusicInfoSuc()
            : base((int)GameMsgType.MSG_S2C_ChangeMusicInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nScene = DataIn.GetByte();
            m_nMusic = DataIn.GetUShort();
            m_nMode = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeMusicInfoSuc();
        }
    }
}
