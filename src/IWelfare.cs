/// <summary>
/// One kind of welfare as the welfare window and the world's welfare button see it.
/// </summary>
public interface IWelfare
{
    /// <summary>
    /// Whether the kind is open now; closed kinds are not listed.
    /// </summary>
    bool IsOpening();

    /// <summary>
    /// Whether something waits to be taken (signed, claimed).
    /// </summary>
    bool GetState();

    /// <summary>
    /// The sprite of the kind's entry.
    /// </summary>
    string GetSpritName();
}
