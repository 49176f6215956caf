using UnityEngine;

/// <summary>
/// The live room's search panel, opened from the guest list.
/// </summary>
public class LiveRoomUI_SearchCtrl : MonoBehaviour
{
}
