/*
 * Server reply to a Tuanhui save, carrying only a 16-bit error code, which doDecode reads before
 * returning true, unlike the byte-sized results of most other replies.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_S2C_SaveDanceGroupTuanhuiResult : GameMsgBase
    {
        public ushort m_nErrorCode = 0;

        public GameMsg_S2C_SaveDanceGroupTuanhuiResult()
            : base((int)GameMsgType.MSG_S2C_SaveDanceGroupTuanhuiResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SaveDanceGroupTuanhuiResult();
        }
    }
}
