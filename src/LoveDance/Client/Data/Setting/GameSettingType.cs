namespace LoveDance.Client.Data.Setting
{
    /// <summary>
    /// Ids of the player settings the server keeps (PlayerSetting.m_SomePlayerSetting).
    /// </summary>
    public enum GameSettingType : byte
    {
        AcceptInviteRoom = 1,
        LBS = 2,
        BeforeLbSData = 3,
    }
}
