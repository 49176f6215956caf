namespace LoveDance.Client.Network.Couple
{
    /// <summary>
    /// The accepted request made a couple: the partner, the day (seconds since 1970) and the id of
    /// the pair. m_nSmallRoleId, when not 0, is the partner who takes the bride's side.
    /// </summary>
    public class GameMsg_S2C_AcceptCoupleRequestSuc : GameMsgBase
    {
        public uint m_RoleId = 0;
        public string m_RoleName = string.Empty;
        public uint m_CoupleDate = 0;
        public uint m_nSmallRoleId = 0;
        public uint m_PairId = 0;

        public GameMsg_S2C_AcceptCoupleRequestSuc()
            : base((int)GameMsgType.MSG_S2C_AcceptCoupleRequestSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            m_CoupleDate = DataIn.GetUInt();
            m_nSmallRoleId = DataIn.GetUInt();
            m_PairId = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AcceptCoupleRequestSuc();
        }
    }
}
