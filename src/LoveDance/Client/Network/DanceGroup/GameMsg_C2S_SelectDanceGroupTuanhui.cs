namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// Asks for the badges and effects the group has unlocked.
    /// </summary>
    public class GameMsg_C2S_SelectDanceGroupTuanhui : GameMsgBase
    {
        public GameMsg_C2S_SelectDanceGroupTuanhui()
            : base((int)GameMsgType.MSG_C2S_SelectDanceGroupTuanhui)
        {
        }
    }
}
