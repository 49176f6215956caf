using UnityEngine;

/// <summary>
/// The chat bubble over a pet; the prefab is kept in GlobalValue.s_PetChatBubble.
/// </summary>
public class PetChatBubble : MonoBehaviour
{
}
