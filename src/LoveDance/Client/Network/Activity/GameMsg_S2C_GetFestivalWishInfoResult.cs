/*
 * The payload is one FestivalWishInfo, which reads the festival base fields first and then its
 * wish fields.
 */
namespace LoveDance.Client.Network.Activity
{
    public class GameMsg_S2C_GetFestivalWishInfoResult : GameMsgBase
    {
        public FestivalWishInfo m_WishInfo = new FestivalWishInfo();

        public GameMsg_S2C_GetFestivalWishInfoResult()
            : base((int)GameMsgType.MSG_S2C_GetFestivalWishInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_WishInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFestivalWishInfoResult();
        }
    }
}
