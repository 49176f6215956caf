/*
 * Decodes the player's own lantern ranking together with the display names of the best zone and
 * stage reached.
 */
namespace LoveDance.Client.Network.Lantern
{
    public class GameMsg_S2C_RequestLanternRankListRes : GameMsgBase
    {
        public int m_MyRank = 0;
        public byte m_MyBestZone = 0;
        public byte m_MyBestStage = 0;
        public string m_MyBestZoneName = string.Empty;
        public string m_MyBestStageName = string.Empty;

        public GameMsg_S2C_RequestLanternRankListRes()
            : base((int)GameMsgType.MSG_S2C_RequestLanternRankListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The first three values use the same types and order as
            // GameMsg_S2C_RefreshMyLanternRank. The two names follow them, zone name first.
            m_MyRank = DataIn.GetInt();
            m_MyBestZone = DataIn.GetByte();
            m_MyBestStage = DataIn.GetByte();
            m_MyBestZoneName = DataIn.GetPerfixString();
            m_MyBestStageName = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestLanternRankListRes();
        }
    }
}
