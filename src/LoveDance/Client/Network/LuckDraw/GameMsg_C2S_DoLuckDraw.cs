using LoveDance.Client.Network;

namespace LoveDance.Client.Network.LuckDraw
{
    /// <summary>
    /// m_CurVersion is the wheel version the client holds, so a draw against stale data is answered
    /// with a fresh sync.
    /// </summary>
    public class GameMsg_C2S_DoLuckDraw : GameMsgBase
    {
        public short m_CurVersion = 0;
        public short m_LuckCounts = 0;

        public GameMsg_C2S_DoLuckDraw()
            : base((int)GameMsgType.MSG_C2S_DoLuckDraw)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutShort(m_CurVersion);
            DataOut.PutShort(m_LuckCounts);

            return true;
        }
    }
}
