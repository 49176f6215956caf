namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// m_nErrorCode 0: power was added to the group's star (a DanceGroupActivityStarAddPowerErrorType
    /// else); m_bReward: the first power of the day gave a reward.
    /// </summary>
    public class GameMg_S2C_DanceGroupActivityAddPowerResult : GameMsgBase
    {
        public int m_nErrorCode = 0;
        public bool m_bReward = false;

        public GameMg_S2C_DanceGroupActivityAddPowerResult()
            : base((int)GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetInt();
            m_bReward = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMg_S2C_DanceGroupActivityAddPowerResult();
        }
    }
}
