/*
 * Asks to divorce the role m_TargetId. doEncode writes that id alone, as one uint.
 */
namespace LoveDance.Client.Network.Divorce
{
    public class GameMsg_C2S_RequestDivorce : GameMsgBase
    {
        public uint m_TargetId = 0;

        public GameMsg_C2S_RequestDivorce()
            : base((int)GameMsgType.MSG_C2S_RequestDivorce)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_TargetId);

            return true;
        }
    }
}
