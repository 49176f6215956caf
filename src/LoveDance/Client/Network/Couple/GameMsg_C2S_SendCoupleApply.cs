namespace LoveDance.Client.Network.Couple
{
    /// <summary>
    /// Asks m_RoleId to be the player's couple; the role gets GameMsg_S2C_GetCoupleApply and the
    /// player its answer as GameMsg_S2C_GetCoupleReply.
    /// </summary>
    public class GameMsg_C2S_SendCoupleApply : GameMsgBase
    {
        public uint m_RoleId = 0;

        public GameMsg_C2S_SendCoupleApply()
            : base((int)GameMsgType.MSG_C2S_SendCoupleApply)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleId);

            return true;
        }
    }
}
