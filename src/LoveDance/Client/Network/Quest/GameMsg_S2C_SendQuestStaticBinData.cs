/*
 * Server message that carries the quest table bytes in one piece, with no last-chunk flag.
 */
namespace LoveDance.Client.Network.Quest
{
    /// <summary>
    /// The quest table in the quest loader's binary layout.
    /// </summary>
    public class GameMsg_S2C_SendQuestStaticBinData : GameMsgBase
    {
        public byte[] m_szBinData = new byte[0];

        public GameMsg_S2C_SendQuestStaticBinData()
            : base((int)GameMsgType.MSG_S2C_SendQuestStaticBinData)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The ushort length read here sets how many bytes GetBytes takes, which caps the data
            // at 65535 bytes.
            m_szBinData = DataIn.GetBytes(DataIn.GetUShort());

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendQuestStaticBinData();
        }
    }
}
