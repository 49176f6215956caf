using UnityEngine;

/// <summary>
/// The bubble of what a player says, shown above the player: CommonUI holds the prefab
/// (GlobalValue.s_ChatBubble) that is copied for each player.
/// </summary>
public class ChatBubble : MonoBehaviour
{
}
