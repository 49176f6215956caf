/*
 * Decodes one info center change: the kind of change as a single byte, then the entry's key, which
 * InfoCenterKeyInfo.doDecode reads into the preset m_keyInfo. Because the byte is read first, the
 * key fields start at the second byte.
 */
namespace LoveDance.Client.Network.MsgBox
{
    /// <summary>
    /// m_nMsgType 1: the entry was added, 2: changed, 3: deleted.
    /// </summary>
    public class GameMsg_S2C_InfoCenterChange : GameMsgBase
    {
        public byte m_nMsgType = 0;
        public InfoCenterKeyInfo m_keyInfo = new InfoCenterKeyInfo();

        public GameMsg_S2C_InfoCenterChange()
            : base((int)GameMsgType.MSG_S2C_InfoCenterChange)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgType = DataIn.GetByte();
            m_keyInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InfoCenterChange();
        }
    }
}
