namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// m_nErrorCode 0: power was added to the group's star (a DanceGroupActivityStarAddPowerErrorType
    /// else); m_bReward: the first power of the day gave a reward; the star's level and power now.
    /// </summary>
    public class GameMg_S2C_DanceGroupActivityAddPowerResult : GameMsgBase
    {
        public int m_nErrorCode = 0;
        public bool m_bReward = false;
        public ushort m_nStarLevel = 0;
        public uint m_nCurrentValue = 0;

        public GameMg_S2C_DanceGroupActivityAddPowerResult()
            : base((int)GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetInt();
            m_bReward = DataIn.GetBool();
            m_nStarLevel = DataIn.GetUShort();
            m_nCurrentValue = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMg_S2C_DanceGroupActivityAddPowerResult();
        }
    }
}
