namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_S2C_DanceGroupActivityStarGetInfoResult : GameMsgBase
    {
        public int m_nErrorCode = 0;

        public GameMsg_S2C_DanceGroupActivityStarGetInfoResult()
            : base((int)GameMsgType.MSG_S2C_DanceGroupActivityStarGetInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupActivityStarGetInfoResult();
        }
    }
}
