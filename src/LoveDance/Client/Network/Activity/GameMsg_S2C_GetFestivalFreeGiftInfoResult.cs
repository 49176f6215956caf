/*
 * The whole payload is one FestivalFreeGiftInfo, which decodes itself into the instance created
 * together with this message.
 */
namespace LoveDance.Client.Network.Activity
{
    public class GameMsg_S2C_GetFestivalFreeGiftInfoResult : GameMsgBase
    {
        public FestivalFreeGiftInfo m_FreeGiftInfo = new FestivalFreeGiftInfo();

        public GameMsg_S2C_GetFestivalFreeGiftInfoResult()
            : base((int)GameMsgType.MSG_S2C_GetFestivalFreeGiftInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FreeGiftInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFestivalFreeGiftInfoResult();
        }
    }
}
