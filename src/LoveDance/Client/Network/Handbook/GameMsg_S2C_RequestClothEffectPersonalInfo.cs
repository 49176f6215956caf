using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Handbook
{
    /// <summary>
    /// The like and dislike counts of a cloth effect suit, and whether the player likes or dislikes
    /// it.
    /// </summary>
    public class GameMsg_S2C_RequestClothEffectPersonalInfo : GameMsgBase
    {
        public uint mLikeAmount = 0;
        public uint mDislikeAmount = 0;
        public bool mLike = false;
        public bool mDislike = false;

        public GameMsg_S2C_RequestClothEffectPersonalInfo()
            : base((int)GameMsgType.MSG_S2C_RequestClothEffectPersonalInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mLikeAmount = DataIn.GetUInt();
            mDislikeAmount = DataIn.GetUInt();
            mLike = DataIn.GetBool();
            mDislike = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestClothEffectPersonalInfo();
        }
    }
}
