/*
 * Carries the server's answer to a request to buy VIP. CreateMsg supplies an empty instance, and
 * doDecode reads a byte error type and then the tips key string.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// m_nErrorType 0 is success; otherwise m_strErrorTips is the key of the tips text.
    /// </summary>
    public class GameMsg_S2C_RequestBuyVipRes : GameMsgBase
    {
        public byte m_nErrorType = 0;
        public string m_strErrorTips = string.Empty;

        public GameMsg_S2C_RequestBuyVipRes()
            : base((int)GameMsgType.MSG_S2C_RequestBuyVipRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            // The tips key is read whatever the error type, so the layout is the same for success
            // and failure.
            m_strErrorTips = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestBuyVipRes();
        }
    }
}
