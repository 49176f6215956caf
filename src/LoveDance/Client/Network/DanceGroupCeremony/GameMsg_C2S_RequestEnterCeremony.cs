namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// Asks to enter the ceremony room of the role's group.
    /// </summary>
    public class GameMsg_C2S_RequestEnterCeremony : GameMsgBase
    {
        public GameMsg_C2S_RequestEnterCeremony()
            : base((int)GameMsgType.MSG_C2S_RequestEnterCeremony)
        {
        }
    }
}
