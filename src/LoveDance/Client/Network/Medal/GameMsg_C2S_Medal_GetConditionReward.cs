namespace LoveDance.Client.Network.Medal
{
    /// <summary>
    /// Takes the medal m_nMedalID, whose condition is met (answered by GameMsg_S2C_Medal_GetConditionReward).
    /// </summary>
    public class GameMsg_C2S_Medal_GetConditionReward : GameMsgBase
    {
        public int m_nMedalID = 0;

        public GameMsg_C2S_Medal_GetConditionReward()
            : base((int)GameMsgType.MSG_C2S_Medal_GetConditionReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nMedalID);

            return true;
        }
    }
}
