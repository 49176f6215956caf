/*
 * Decodes one challenge stage's details. The whole body is passed to
 * ChallengeStoreyWholeInfo.doDecode, so the stage layout lives there, not here.
 */
using LoveDance.Client.Network.DanceGroupChallenge;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The details of the challenge stage asked for.
    /// </summary>
    public class GameMsg_S2C_RequestChallengeStoreyInfoRes : GameMsgBase
    {
        /// <summary>
        /// Created along with the message; CreateMsg builds a new message each time, so every reply
        /// gets its own info object.
        /// </summary>
        public ChallengeStoreyWholeInfo m_StoreyInfo = new ChallengeStoreyWholeInfo();

        public GameMsg_S2C_RequestChallengeStoreyInfoRes()
            : base((int)GameMsgType.MSG_S2C_RequestChallengeStoreyInfoRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Nothing is read before or after the stage info, so it must fill the body.
            m_StoreyInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestChallengeStoreyInfoRes();
        }
    }
}
