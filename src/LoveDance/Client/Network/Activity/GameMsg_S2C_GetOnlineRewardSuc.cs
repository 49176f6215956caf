namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// The online-time reward taken: the stage taken, the stage now counted (0 when none is left) and
    /// the seconds it still needs.
    /// </summary>
    public class GameMsg_S2C_GetOnlineRewardSuc : GameMsgBase
    {
        public ushort m_nIndex = 0;
        public ushort m_nNextIndex = 0;
        public uint m_nRemainTime = 0;

        public GameMsg_S2C_GetOnlineRewardSuc()
            : base((int)GameMsgType.MSG_S2C_GetOnlineRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetUShort();
            m_nNextIndex = DataIn.GetUShort();
            m_nRemainTime = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetOnlineRewardSuc();
        }
    }
}
