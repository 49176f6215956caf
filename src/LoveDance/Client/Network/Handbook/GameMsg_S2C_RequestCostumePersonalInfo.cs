/*
 * Decodes three booleans in a fixed order: collected, liked, disliked.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Handbook
{
    /// <summary>
    /// Whether the player has collected, liked or disliked the costume.
    /// </summary>
    public class GameMsg_S2C_RequestCostumePersonalInfo : GameMsgBase
    {
        /// <summary>
        /// All three flags are false until decoded.
        /// </summary>
        public bool mCollect = false;
        public bool mLike = false;
        public bool mDislike = false;

        public GameMsg_S2C_RequestCostumePersonalInfo()
            : base((int)GameMsgType.MSG_S2C_RequestCostumePersonalInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The reads must keep this order; all three are bools, so a swap would go unnoticed
            // and mislabel the flags.
            mCollect = DataIn.GetBool();
            mLike = DataIn.GetBool();
            // Both mLike and mDislike are taken as sent; decoding does not stop them from both
            // being true.
            mDislike = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCostumePersonalInfo();
        }
    }
}
