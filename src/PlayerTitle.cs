using UnityEngine;

/// <summary>
/// The name plate shown above a player: CommonUI holds the prefab (GlobalValue.s_PlayerTitle) that
/// is copied for each player.
/// </summary>
public class PlayerTitle : MonoBehaviour
{
}
