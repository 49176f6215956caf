using UnityEngine;

/// <summary>
/// On a room scene: the renderer of its backdrop, whose texture the room may change.
/// </summary>
public class CRoomOperation : MonoBehaviour
{
	[SerializeField]
	private Renderer m_SceneRenderer;

	public Renderer SceneRenderer
	{
		get { return m_SceneRenderer; }
	}
}
