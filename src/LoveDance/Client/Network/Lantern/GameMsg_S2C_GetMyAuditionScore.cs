/*
 * Decodes the server message with the player's audition score. doDecode fills the score and
 * refresh time, and CreateMsg supplies the empty instance it fills.
 */
namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// The player's audition score and when it is refreshed next.
    /// </summary>
    public class GameMsg_S2C_GetMyAuditionScore : GameMsgBase
    {
        public int m_Score = 0;
        public uint m_ScoreRefreshTime = 0;

        public GameMsg_S2C_GetMyAuditionScore()
            : base((int)GameMsgType.MSG_S2C_GetMyAuditionScore)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The signed score must be read before the unsigned refresh time, because each Get
            // call takes the next value and swapping the two would misread both.
            m_Score = DataIn.GetInt();
            m_ScoreRefreshTime = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetMyAuditionScore();
        }
    }
}
