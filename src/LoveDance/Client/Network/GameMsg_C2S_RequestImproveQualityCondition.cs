namespace LoveDance.Client.Network
{
    /// <summary>
    /// Asks what improving the quality of the pet costs; answered by
    /// GameMsg_S2C_RequestImproveQualityConditionRes.
    /// </summary>
    public class GameMsg_C2S_RequestImproveQualityCondition : GameMsgBase
    {
        public uint m_nImprovePetID = 0;

        public GameMsg_C2S_RequestImproveQualityCondition()
            : base((int)GameMsgType.MSG_C2S_RequestImproveQualityCondition)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nImprovePetID);

            return true;
        }
    }
}
