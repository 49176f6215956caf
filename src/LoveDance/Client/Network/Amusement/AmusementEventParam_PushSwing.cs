namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// The swing runs; m_Duration is the seconds it has run, counted on by the client.
    /// </summary>
    public class AmusementEventParam_PushSwing : AmusementEventParam
    {
        public float m_Duration = 0f;

        public AmusementEventParam_PushSwing()
            : base(3)
        {
        }

        public override void doDecode(NetReadBuffer DataIn)
        {
            m_Duration = DataIn.GetFloat();
        }
    }
}
