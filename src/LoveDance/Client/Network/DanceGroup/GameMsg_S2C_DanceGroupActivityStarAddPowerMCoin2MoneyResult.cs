namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// m_nErrorCode 0 is success; any other value means the role has not enough of the other
    /// currency.
    /// </summary>
    public class GameMsg_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult : GameMsgBase
    {
        public ushort m_nErrorCode = 0;

        public GameMsg_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult()
            : base((int)GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult();
        }
    }
}
