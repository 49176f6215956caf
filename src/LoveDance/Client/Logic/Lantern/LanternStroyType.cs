namespace LoveDance.Client.Logic.Lantern
{
    /// <summary>
    /// The kind of a lantern story, as GameMsg_C2S_RequestLanternStory asks for it.
    /// </summary>
    public enum LanternStroyType : byte
    {
        /// <summary>
        /// The story told after a stage; it leads back to the world and the zone.
        /// </summary>
        EndStoryA = 4,
    }
}
