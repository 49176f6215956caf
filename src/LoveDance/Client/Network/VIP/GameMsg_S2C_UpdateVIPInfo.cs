/*
 * Carries the player's VIP state: doDecode hands the whole buffer to the CVIPInfo held in
 * m_vipInfo, and CreateMsg returns a new undecoded instance.
 */
namespace LoveDance.Client.Network.VIP
{
    /// <summary>
    /// The player's VIP as it is now.
    /// </summary>
    public class GameMsg_S2C_UpdateVIPInfo : GameMsgBase
    {
        public CVIPInfo m_vipInfo = new CVIPInfo();

        public GameMsg_S2C_UpdateVIPInfo()
            : base((int)GameMsgType.MSG_S2C_UpdateVIPInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The CVIPInfo created with the message is the one decoded into; no new object is made
            // here.
            m_vipInfo.DoDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateVIPInfo();
        }
    }
}
