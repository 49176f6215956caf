using UnityEngine;

/// <summary>
/// On the collider of a role in the studio: dragging it sideways turns the role around.
/// </summary>
public class Studio_PlayerDragItem : MonoBehaviour
{
	private const float DegreesPerPixel = 0.5f;

	void OnDrag(Vector2 delta)
	{
		Transform player = transform.parent;
		if (player != null)
		{
			player.rotation = Quaternion.Euler(0f, player.rotation.eulerAngles.y - delta.x * DegreesPerPixel, 0f);
		}
	}
}
