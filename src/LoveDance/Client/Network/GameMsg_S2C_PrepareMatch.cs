using LoveDance.Client.Network.Room;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// Auto-matching found a room: the room, the music to play (scene, music, mode, level), the key
    /// the match result is checked with, and the stage data.
    /// </summary>
    public class GameMsg_S2C_PrepareMatch : GameMsgBase
    {
        public RoomWholeInfo m_RoomInfo = new RoomWholeInfo();
        public byte m_nPlayScene = 0;
        public ushort m_nPlayMusic = 0;
        public byte m_nPlayMode = 0;
        public byte m_nPlayLevel = 0;
        public string m_strCheckKey = string.Empty;
        public byte[] m_szStage = new byte[0];

        public GameMsg_S2C_PrepareMatch()
            : base((int)GameMsgType.MSG_S2C_PrepareMatch)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomInfo.doDecode(DataIn);
            m_nPlayScene = DataIn.GetByte();
            m_nPlayMusic = DataIn.GetUShort();
            m_nPlayMode = DataIn.GetByte();
            m_nPlayLevel = DataIn.GetByte();
            m_strCheckKey = DataIn.GetPerfixString();
            m_szStage = DataIn.GetBytes(DataIn.GetUShort());

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PrepareMatch();
        }
    }
}
