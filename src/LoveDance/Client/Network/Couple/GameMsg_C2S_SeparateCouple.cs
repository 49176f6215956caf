namespace LoveDance.Client.Network.Couple
{
    /// <summary>
    /// Ends the player's couple; both roles get GameMsg_S2C_NotifyBeSeparated.
    /// </summary>
    public class GameMsg_C2S_SeparateCouple : GameMsgBase
    {
        public GameMsg_C2S_SeparateCouple()
            : base((int)GameMsgType.MSG_C2S_SeparateCouple)
        {
        }
    }
}
