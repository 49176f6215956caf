namespace LoveDance.Client.Network.Wedding
{
    /// <summary>
    /// The kind of a wedding room, each with its own scene.
    /// </summary>
    public enum MyWedding_Type : byte
    {
        MyWedding_Normal = 1,
        MyWedding_Premium = 2,
    }
}
