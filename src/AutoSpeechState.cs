/// <summary>
/// The state of the chat's automatic speech (sending queued speech lines one by one).
/// </summary>
public enum AutoSpeechState
{
    Idle = 0,
    Speeching = 1,
    Pause,
}
