public static partial class GlobalValue
{
    public static PetTitle s_PetTitle;
}
