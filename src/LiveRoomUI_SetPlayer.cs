using UnityEngine;

/// <summary>
/// The main judge's panel of the live room's dancers, opened from the status bar.
/// </summary>
public class LiveRoomUI_SetPlayer : MonoBehaviour
{
}
