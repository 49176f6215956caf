namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// An action done in the amusement park, sent to the roles it concerns: its type and the
    /// parameter of that type (null for a type without one).
    /// </summary>
    public class GameMsg_S2C_DoAmusementActionSuc : GameMsgBase
    {
        public byte m_ActionType = 0;
        public AmusementActionParam m_Param = null;

        public GameMsg_S2C_DoAmusementActionSuc()
            : base((int)GameMsgType.MSG_S2C_DoAmusementActionSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ActionType = DataIn.GetByte();
            m_Param = AmusementActionParam.CreateServerParam(m_ActionType);
            if (m_Param != null)
            {
                m_Param.doDecode(DataIn);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DoAmusementActionSuc();
        }
    }
}
