/*
 * Decodes a two-int payload in fixed order: the first int becomes m_TotalScore and the second
 * m_PerScore, so swapping the two reads would swap the scores. doDecode always returns true, and
 * CreateMsg supplies a new instance.
 */
namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The player's audition score in all and of the last match.
    /// </summary>
    public class GameMsg_S2C_SyncMyAuditionScore : GameMsgBase
    {
        public int m_TotalScore = 0;
        public int m_PerScore = 0;

        public GameMsg_S2C_SyncMyAuditionScore()
            : base((int)GameMsgType.MSG_S2C_SyncMyAuditionScore)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_TotalScore = DataIn.GetInt();
            m_PerScore = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncMyAuditionScore();
        }
    }
}
