namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// The reward step (type and level) was given; m_Cmulation is the count it was reached at.
    /// </summary>
    public class GameMsg_S2C_GetInvitationInviterRewardSuc : GameMsgBase
    {
        public byte m_nType = 0;
        public int m_nLevel = 0;
        public int m_Cmulation = 0;

        public GameMsg_S2C_GetInvitationInviterRewardSuc()
            : base((int)GameMsgType.MSG_S2C_GetInvitationInviterRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_nLevel = DataIn.GetInt();
            m_Cmulation = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetInvitationInviterRewardSuc();
        }
    }
}
