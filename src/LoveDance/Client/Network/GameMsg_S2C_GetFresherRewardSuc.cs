namespace LoveDance.Client.Network
{
    /// <summary>
    /// m_nID is the sign-in reward granted; 0 is the all-sign reward.
    /// </summary>
    public class GameMsg_S2C_GetFresherRewardSuc : GameMsgBase
    {
        public byte m_nID = 0;

        public GameMsg_S2C_GetFresherRewardSuc()
            : base((int)GameMsgType.MSG_S2C_GetFresherRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFresherRewardSuc();
        }
    }
}
