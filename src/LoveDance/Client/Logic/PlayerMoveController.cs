using UnityEngine;
using LoveDance.Client.Common;

namespace LoveDance.Client.Logic
{
	/// <summary>
	/// On the main player in the open scenes (m_SceneId): a touch on the ground walks the player there,
	/// unless its moves are not its own (SetSyncMoveInfo(false): a passenger of a vehicle).
	/// </summary>
	public class PlayerMoveController : MonoBehaviour
	{
		public SceneMove m_SceneId = SceneMove.None;

		private bool m_SyncMoveInfo = true;

		public bool IsSyncMoveInfo
		{
			get { return m_SyncMoveInfo; }
		}

		public void SetSyncMoveInfo(bool sync)
		{
			m_SyncMoveInfo = sync;
		}

		/// <summary>
		/// Sent by the scene with the point of the ground touched.
		/// </summary>
		void OnClickGround(Vector3 point)
		{
			if (!m_SyncMoveInfo)
			{
				return;
			}
			PlayerBase player = GetComponent<PlayerBase>();
			if (player != null && player.MovementMotor != null)
			{
				player.MovementMotor.AutoMove(point, 0f, null);
			}
		}
	}
}
