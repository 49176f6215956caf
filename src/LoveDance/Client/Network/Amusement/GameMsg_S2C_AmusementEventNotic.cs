/*
 * Decodes an amusement event notice: reads the event byte, gets a matching parameter object from
 * AmusementEventParam.CreateParam, and lets it read the rest of the payload.
 */
namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// A scene event of the amusement park began: its number and parameter.
    /// </summary>
    public class GameMsg_S2C_AmusementEventNotic : GameMsgBase
    {
        public byte m_EventID = 0;
        public AmusementEventParam m_Param = null;

        public GameMsg_S2C_AmusementEventNotic()
            : base((int)GameMsgType.MSG_S2C_AmusementEventNotic)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_EventID = DataIn.GetByte();
            // The event ID must be read first, because the parameter object that CreateParam
            // returns for it decides how the remaining bytes are read.
            m_Param = AmusementEventParam.CreateParam(m_EventID);
            m_Param.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AmusementEventNotic();
        }
    }
}
