namespace LoveDance.Client.Network
{
    /// <summary>
    /// Names of the Messenger events the ceremony scene broadcasts to its screens.
    /// </summary>
    public static class GameMsgUtil
    {
        public const string Ceremony_ShowPraisePlayer = "Ceremony_ShowPraisePlayer";
        public const string Ceremony_HidePraisePlayer = "Ceremony_HidePraisePlayer";
        public const string Ceremony_ShowPraiseButton = "Ceremony_ShowPraiseButton";
    }
}
