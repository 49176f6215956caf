namespace LoveDance.Client.Network.Encounter
{
    /// <summary>
    /// m_PhotoIndex is the number under which the client keeps the photo taken.
    /// </summary>
    public class GameMsg_C2S_SendEncounterTakePhoto : GameMsgBase
    {
        public int m_PhotoIndex = 0;

        public GameMsg_C2S_SendEncounterTakePhoto()
            : base((int)GameMsgType.MSG_C2S_SendEncounterTakePhoto)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_PhotoIndex);

            return true;
        }
    }
}
