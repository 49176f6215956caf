/*
 * Client message that writes only m_RoleId as a uint. If the field is left unset, a role ID of 0
 * is sent.
 */
namespace LoveDance.Client.Network.Couple
{
    /// <summary>
    /// Accepts the couple request of m_RoleId.
    /// </summary>
    public class GameMsg_C2S_AcceptCoupleApply : GameMsgBase
    {
        public uint m_RoleId = 0;

        public GameMsg_C2S_AcceptCoupleApply()
            : base((int)GameMsgType.MSG_C2S_AcceptCoupleApply)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleId);

            return true;
        }
    }
}
