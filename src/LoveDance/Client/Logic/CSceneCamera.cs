using UnityEngine;

namespace LoveDance.Client.Logic
{
	/// <summary>
	/// The camera rig of a scene: the camera, and the spring that keeps it behind the player.
	/// </summary>
	public class CSceneCamera : MonoBehaviour
	{
		[SerializeField]
		private Camera m_TargetCamera;
		[SerializeField]
		private CameraSpringFollow m_SpringControl;

		public Camera TargetCamera
		{
			get { return m_TargetCamera; }
		}

		public CameraSpringFollow SpringControl
		{
			get { return m_SpringControl; }
		}
	}

	/// <summary>
	/// Keeps its object at m_Offset from PlayerTran, closing the gap by m_Damping of it each second.
	/// </summary>
	public class CameraSpringFollow : MonoBehaviour
	{
		[SerializeField]
		private Vector3 m_Offset = new Vector3(0f, 2f, -5f);
		[SerializeField]
		private float m_Damping = 5f;

		public Transform PlayerTran { get; set; }

		private void LateUpdate()
		{
			if (PlayerTran != null)
			{
				Vector3 target = PlayerTran.position + m_Offset;
				transform.position = Vector3.Lerp(transform.position, target, Mathf.Clamp01(m_Damping * Time.deltaTime));
			}
		}
	}
}
