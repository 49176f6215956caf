using LoveDance.Client.Common;
using UnityEngine;

/// <summary>
/// On the root of a dance stage scene, beside its CSceneBehaviour: its presence marks a stage
/// scene; it maps positions through the scene camera, holds the camera spots of the heart-beat
/// teams and switches the stage lights for show time.
/// </summary>
public class StageScene : MonoBehaviour
{
	/// <summary>
	/// Camera spot of each heart-beat team, indexed by team id.
	/// </summary>
	[SerializeField]
	private Transform[] m_HeartBeatCameraTrans = new Transform[0];
	[SerializeField]
	private GameObject m_NormalLight;
	[SerializeField]
	private GameObject m_ShowTimeLight;

	/// <summary>
	/// The screen position (pixels) of a world position, seen by the scene camera.
	/// </summary>
	public Vector3 GetTransScreenPos(Vector3 worldPos)
	{
		return CommonValue.CurrentSceneCamera.WorldToScreenPoint(worldPos);
	}

	/// <summary>
	/// The camera spot of the team; null for a team the stage has no spot for.
	/// </summary>
	public Transform GetHeartBeatCameraTrans(int teamID)
	{
		if (teamID < 0 || teamID >= m_HeartBeatCameraTrans.Length)
		{
			return null;
		}
		return m_HeartBeatCameraTrans[teamID];
	}

	/// <summary>
	/// The room's dancers take their places on the stage, in their stage style.
	/// </summary>
	void PlayerEnterScene(bool bNewStyle)
	{
		for (int pos = 0; pos < RoomData.MAX_POS; pos++)
		{
			PlayerBase player = RoomData.GetRoomPlayerByPos(pos);
			if (player != null)
			{
				player.transform.position = new Vector3(2f * pos - 3f, 0f, 0f);
				player.transform.rotation = Quaternion.Euler(Vector3.up * 180f);
				if (bNewStyle)
				{
					player.CurrentStyle = PlayerStyleType.Stage;
				}
			}
		}
	}

	void OnBeginShowTime()
	{
		m_NormalLight.SetActive(false);
		m_ShowTimeLight.SetActive(true);
	}

	void OnEndShowTime()
	{
		m_ShowTimeLight.SetActive(false);
		m_NormalLight.SetActive(true);
	}
}
