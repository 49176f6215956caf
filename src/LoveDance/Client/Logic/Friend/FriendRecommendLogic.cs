using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Friend
{
    /// <summary>
    /// The friend recommendation's module in MainLogic's set; its wait is FriendRecommendData's, and no reply of it is handled yet.
    /// </summary>
    public class FriendRecommendLogic : BaseLogic
    {
        public FriendRecommendLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static FriendRecommendLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new FriendRecommendLogic(netObserver);
        }
    }
}
