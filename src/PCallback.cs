/// <summary>
/// Callbacks of the platform layer (PCommonLogic, PT_ThirdNoticer).
/// </summary>
public delegate void PCallback();
public delegate void PCallback<T>(T arg);
