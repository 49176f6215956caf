namespace LoveDance.Client.Network.DanceGroupChallenge
{
    /// <summary>
    /// Asks for the cleared stages whose rewards the role may still take.
    /// </summary>
    public class GameMsg_C2S_RequestChallengeRewardList : GameMsgBase
    {
        public GameMsg_C2S_RequestChallengeRewardList()
            : base((int)GameMsgType.MSG_C2S_RequestChallengeRewardList)
        {
        }
    }
}
