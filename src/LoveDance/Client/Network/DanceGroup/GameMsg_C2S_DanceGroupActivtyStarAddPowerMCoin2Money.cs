namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// Sent after the role agreed to pay the power it lacks money for with the other currency.
    /// </summary>
    public class GameMsg_C2S_DanceGroupActivtyStarAddPowerMCoin2Money : GameMsgBase
    {
        public GameMsg_C2S_DanceGroupActivtyStarAddPowerMCoin2Money()
            : base((int)GameMsgType.MSG_C2S_DanceGroupActivtyStarAddPowerMCoin2Money)
        {
        }
    }
}
