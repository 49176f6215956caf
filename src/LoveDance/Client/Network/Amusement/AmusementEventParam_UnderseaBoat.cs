namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// The boat runs; m_Duration is the seconds it has run, counted on by the client.
    /// </summary>
    public class AmusementEventParam_UnderseaBoat : AmusementEventParam
    {
        public float m_Duration = 0f;

        public AmusementEventParam_UnderseaBoat()
            : base(4)
        {
        }

        public override void doDecode(NetReadBuffer DataIn)
        {
            m_Duration = DataIn.GetFloat();
        }
    }
}
