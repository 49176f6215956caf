namespace LoveDance.Client.Network
{
    /// <summary>
    /// The emotion icon a dancing pet shows; sent to the server as a byte.
    /// </summary>
    public enum PetDanceEmotion : byte
    {
        None = 0,
        Celebrate,
        Cry,
        Upset,
        BeProud,
        PlayCute,
    }
}
