namespace LoveDance.Client.Logic
{
    /// <summary>
    /// Names of the Messenger events between the logic modules.
    /// </summary>
    public static class LogicMessager
    {
        public const string GYRO_STATE_CHANGE = "GYRO_STATE_CHANGE";
        public const string UI_AllGameSetting_UnloadAtlas = "UI_AllGameSetting_UnloadAtlas";
    }
}
