namespace LoveDance.Client.Network.Medal
{
    /// <summary>
    /// m_nErrorCode 1: the medal whose condition was met was taken and worn in place m_nMedalType.
    /// </summary>
    public class GameMsg_S2C_Medal_GetConditionReward : GameMsgBase
    {
        public byte m_nErrorCode = 0;
        public int m_nMedalType = 0;
        public int m_nMedalID = 0;

        public GameMsg_S2C_Medal_GetConditionReward()
            : base((int)GameMsgType.MSG_S2C_Medal_GetConditionReward)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetByte();
            m_nMedalType = DataIn.GetInt();
            m_nMedalID = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Medal_GetConditionReward();
        }
    }
}
