/*
 * Server message that carries one chunk of quest table bytes and a flag that is true on the final
 * chunk.
 */
namespace LoveDance.Client.Network.Quest
{
    /// <summary>
    /// A part of the quest table; m_bLastPack marks the last.
    /// </summary>
    public class GameMsg_S2C_SendQuestNewStaticBinData : GameMsgBase
    {
        public byte[] m_szBinData = new byte[0];
        public bool m_bLastPack = false;

        public GameMsg_S2C_SendQuestNewStaticBinData()
            : base((int)GameMsgType.MSG_S2C_SendQuestNewStaticBinData)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The ushort length is read first and passed to GetBytes, so one chunk holds at most
            // 65535 bytes; the flag comes after the data.
            m_szBinData = DataIn.GetBytes(DataIn.GetUShort());
            m_bLastPack = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendQuestNewStaticBinData();
        }
    }
}
