namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The host chooses the room's song: its scene, song, mode and level (answered by
    /// GameMsg_S2C_ChangeMusicInfoSuc to every one in the room).
    /// </summary>
    public class GameMsg_C2S_ChangeMusicInfo : GameMsgBase
    {
        public byte m_nScene = 0;
        public ushort m_nMusic = 0;
        public byte m_nMode = 0;
        public byte m_nLevel = 0;

        public GameMsg_C2S_ChangeMusicInfo()
            : base((int)GameMsgType.MSG_C2S_ChangeMusicInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nScene);
            DataOut.PutUShort(m_nMusic);
            DataOut.PutByte(m_nMode);
            DataOut.PutByte(m_nLevel);

            return true;
        }
    }
}
