/*
 * Decodes a refresh of the player's lantern ranking: a signed rank, then the best zone and best
 * stage as byte indexes.
 */
namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// The player's lantern rank and the best zone and stage it reached.
    /// </summary>
    public class GameMsg_S2C_RefreshMyLanternRank : GameMsgBase
    {
        public int m_MyRank = 0;
        public byte m_MyBestZone = 0;
        public byte m_MyBestStage = 0;

        public GameMsg_S2C_RefreshMyLanternRank()
            : base((int)GameMsgType.MSG_S2C_RefreshMyLanternRank)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_MyRank = DataIn.GetInt();
            // Zone and stage are single bytes, so each holds a value from 0 to 255.
            m_MyBestZone = DataIn.GetByte();
            m_MyBestStage = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshMyLanternRank();
        }
    }
}
