namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// The merry-go-round runs; m_Duration is the seconds it has run, counted on by the client.
    /// </summary>
    public class AmusementEventParam_MerryGoRound : AmusementEventParam
    {
        public float m_Duration = 0f;

        public AmusementEventParam_MerryGoRound()
            : base(1)
        {
        }

        public override void doDecode(NetReadBuffer DataIn)
        {
            m_Duration = DataIn.GetFloat();
        }
    }
}
