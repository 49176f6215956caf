using UnityEngine;

/// <summary>
/// The panel of the room's settings on the room screen, which closes whenever the room changes
/// under it.
/// </summary>
public class RoomUI_RoomInfomationSet : MonoBehaviour
{
}
