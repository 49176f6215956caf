using LoveDance.Client.Data.Setting;

/// <summary>
/// Player setting ids (PlayerSetting.m_SomePlayerSetting) by the names the friend screen uses:
/// AutoReply is the id of the location setting (GameSettingType.LBS) that lets nearby players be listed.
/// </summary>
public enum PlayerSet : byte
{
	AutoReply = GameSettingType.LBS,
}
