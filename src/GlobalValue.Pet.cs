public static partial class GlobalValue
{
    /// <summary>
    /// Static, so each holds one value shared by all code reading GlobalValue.
    /// </summary>
    public static PetTitle s_PetTitle;
    public static PetChatBubble s_PetChatBubble;
}
