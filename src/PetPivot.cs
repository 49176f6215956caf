using UnityEngine;

/// <summary>
/// The pet's pivot for its title and emotion icon: a child that keeps facing the main camera.
/// </summary>
public class PetPivot : MonoBehaviour
{
	private Transform m_PivotLookCamera = null;

	public Transform PivotLookCamera
	{
		get
		{
			if (m_PivotLookCamera == null)
			{
				GameObject pivot = new GameObject("PivotLookCamera");
				m_PivotLookCamera = pivot.transform;
				m_PivotLookCamera.parent = transform;
				m_PivotLookCamera.localPosition = Vector3.zero;
			}
			return m_PivotLookCamera;
		}
	}

	void LateUpdate()
	{
		Camera cam = Camera.main;
		if (m_PivotLookCamera != null && cam != null)
		{
			m_PivotLookCamera.rotation = cam.transform.rotation;
		}
	}
}
