/*
 * Client message that writes m_RoleId as a uint, then the m_Reason string. If m_Reason is never
 * set, it is sent empty.
 */
namespace LoveDance.Client.Network.Couple
{
    public class GameMsg_C2S_RefuseCoupleApply : GameMsgBase
    {
        public uint m_RoleId = 0;
        public string m_Reason = string.Empty;

        public GameMsg_C2S_RefuseCoupleApply()
            : base((int)GameMsgType.MSG_C2S_RefuseCoupleApply)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleId);
            DataOut.PutPerfixString(m_Reason);

            return true;
        }
    }
}
