namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// An action in the amusement park: its type (the param's ActionType) and its parameter.
    /// </summary>
    public class GameMsg_C2S_DoAmusementAction : GameMsgBase
    {
        public byte m_ActionType = 0;
        public AmusementActionParam m_Param = null;

        public GameMsg_C2S_DoAmusementAction()
            : base((int)GameMsgType.MSG_C2S_DoAmusementAction)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_ActionType);
            if (m_Param != null)
            {
                m_Param.doEncode(DataOut);
            }

            return true;
        }
    }
}
