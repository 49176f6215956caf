/// <summary>
/// The pages of the settings window.
/// </summary>
public enum SettingType
{
    Env = 0,
    Guide,
    Down,
}
