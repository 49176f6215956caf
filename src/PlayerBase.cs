using UnityEngine;

/// <summary>
/// A role shown in the game (the main player, other players, NPCs).
/// </summary>
public class PlayerBase : MonoBehaviour
{
}
