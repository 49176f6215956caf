/// <summary>
/// The state of a puzzle piece, kept as a byte per piece.
/// </summary>
public enum PieceState : byte
{
    Fill = 1,
}
