namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// Sent when the local hatch countdown ends; the server answers whether the egg has hatched.
    /// </summary>
    public class GameMsg_C2S_Pet_IncubationRequest : GameMsgBase
    {
        public GameMsg_C2S_Pet_IncubationRequest()
            : base((int)GameMsgType.MSG_C2S_Pet_IncubationRequest)
        {
        }
    }
}
