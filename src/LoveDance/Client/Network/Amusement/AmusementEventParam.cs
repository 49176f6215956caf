namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// A scene event of the amusement park (GameMsg_S2C_AmusementEventNotic, and the events of the
    /// room snapshot). EventID is its number on the wire (AmusementEvent): 1 merry-go-round, 2 extra
    /// experience, 3 swing, 4 boat; any other number carries no parameter fields.
    /// </summary>
    public class AmusementEventParam
    {
        private readonly byte m_EventID;

        public AmusementEventParam(byte eventID)
        {
            m_EventID = eventID;
        }

        public byte EventID
        {
            get { return m_EventID; }
        }

        public virtual void doDecode(NetReadBuffer DataIn)
        {
        }

        public static AmusementEventParam CreateParam(byte eventID)
        {
            switch (eventID)
            {
                case 1:
                    return new AmusementEventParam_MerryGoRound();
                case 2:
                    return new AmusementEventParam_ExtraExp();
                case 3:
                    return new AmusementEventParam_PushSwing();
                case 4:
                    return new AmusementEventParam_UnderseaBoat();
                default:
                    return new AmusementEventParam(eventID);
            }
        }
    }
}
