namespace LoveDance.Client.Network
{
    /// <summary>
    /// Whether the share of m_nUIFlag (a ShareUIFlag) still earns its first-share reward, and the
    /// name of the share activity.
    /// </summary>
    public class GameMsg_S2C_CanSocialShareFirst : GameMsgBase
    {
        public byte m_nUIFlag = 0;
        public bool m_bCanDoFirstShare = false;
        public string m_sActivityName = string.Empty;

        public GameMsg_S2C_CanSocialShareFirst()
            : base((int)GameMsgType.MSG_S2C_MALL_CAN_SHARE)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nUIFlag = DataIn.GetByte();
            m_bCanDoFirstShare = DataIn.GetBool();
            m_sActivityName = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CanSocialShareFirst();
        }
    }
}
