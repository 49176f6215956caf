namespace LoveDance.Client.Network
{
    /// <summary>
    /// The backdrop the host asks for; the change is shown when GameMsg_S2C_ChangeCurtainSuc or the
    /// notify to the others arrives.
    /// </summary>
    public class GameMsg_C2S_ChangeCurtain : GameMsgBase
    {
        public ushort m_CurtainIndex = 0;

        public GameMsg_C2S_ChangeCurtain()
            : base((int)GameMsgType.MSG_C2S_ChangeCurtain)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_CurtainIndex);

            return true;
        }
    }
}
