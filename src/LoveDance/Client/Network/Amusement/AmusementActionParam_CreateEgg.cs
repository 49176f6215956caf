namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// Make the time egg once both players have committed; empty both ways.
    /// </summary>
    public class AmusementActionParam_CreateEgg : AmusementActionParam
    {
        public override byte ActionType
        {
            get { return 10; }
        }
    }
}
