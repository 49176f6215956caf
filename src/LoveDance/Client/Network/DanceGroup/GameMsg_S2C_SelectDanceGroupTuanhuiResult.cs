namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_S2C_SelectDanceGroupTuanhuiResult : GameMsgBase
    {
        public byte m_nErrorCode = 0;

        public GameMsg_S2C_SelectDanceGroupTuanhuiResult()
            : base((int)GameMsgType.MSG_S2C_SelectDanceGroupTuanhuiResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectDanceGroupTuanhuiResult();
        }
    }
}
