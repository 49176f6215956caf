namespace LoveDance.Client.Network
{
    /// <summary>
    /// Asks for the extra reward of one way of becoming VIP (an entry of GameMsg_S2C_GetOpenVipFrom).
    /// </summary>
    public class GameMsg_C2S_RequestVipExtraReward : GameMsgBase
    {
        public byte m_nVipRewardType = 0;

        public GameMsg_C2S_RequestVipExtraReward()
            : base((int)GameMsgType.MSG_C2S_RequestVipExtraReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nVipRewardType);

            return true;
        }
    }
}
