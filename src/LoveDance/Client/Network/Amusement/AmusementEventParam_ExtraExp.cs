namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// Extra experience in the park; the event carries no fields.
    /// </summary>
    public class AmusementEventParam_ExtraExp : AmusementEventParam
    {
        public AmusementEventParam_ExtraExp()
            : base(2)
        {
        }
    }
}
