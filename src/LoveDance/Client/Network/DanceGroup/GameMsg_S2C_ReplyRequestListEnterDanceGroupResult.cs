namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// The answer to a batch of join requests: accepted (m_bAllow, with m_nAllowCount new members)
    /// or refused.
    /// </summary>
    public class GameMsg_S2C_ReplyRequestListEnterDanceGroupResult : GameMsgBase
    {
        public bool m_bAllow = false;
        public ushort m_nAllowCount = 0;

        public GameMsg_S2C_ReplyRequestListEnterDanceGroupResult()
            : base((int)GameMsgType.MSG_S2C_ReplyRequestListEnterDanceGroupResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bAllow = DataIn.GetBool();
            m_nAllowCount = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReplyRequestListEnterDanceGroupResult();
        }
    }
}
