/*
 * The whole payload is one FestivalActivityInfo, decoded into the instance created with the
 * message. Decoding again overwrites that same instance.
 */
namespace LoveDance.Client.Network.Activity
{
    public class GameMsg_S2C_GetFestivalBlessInfoResult : GameMsgBase
    {
        public FestivalActivityInfo m_BlessInfo = new FestivalActivityInfo();

        public GameMsg_S2C_GetFestivalBlessInfoResult()
            : base((int)GameMsgType.MSG_S2C_GetFestivalBlessInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_BlessInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFestivalBlessInfoResult();
        }
    }
}
