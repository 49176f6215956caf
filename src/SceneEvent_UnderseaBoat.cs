using UnityEngine;
using LoveDance.Client.Network.Amusement;

/// <summary>
/// The undersea boat of the park: it sails between its docks (the children of the scene's
/// "UnderseaBoatDock" object), one leg for each sailing the server announces; the ocean (the
/// scene's "Ocean" object) is kept level under whoever rides.
/// </summary>
public class SceneEvent_UnderseaBoat : MonoBehaviour
{
	private Transform m_DockRoot = null;
	private Transform m_Ocean = null;
	private int m_CurDock = 0;

	public void OnUnderseaBoat(AmusementEventParam_UnderseaBoat param)
	{
		Init();
		if (m_DockRoot != null && m_DockRoot.childCount > 0)
		{
			m_CurDock = (m_CurDock + 1) % m_DockRoot.childCount;
		}
	}

	/// <summary>
	/// The dock the boat is at; null when the scene has none.
	/// </summary>
	public Transform GetCurrentDockTran()
	{
		Init();
		if (m_DockRoot == null || m_DockRoot.childCount == 0)
		{
			return null;
		}
		return m_DockRoot.GetChild(m_CurDock);
	}

	public void SetOcean(Vector3 playerPos)
	{
		Init();
		if (m_Ocean != null)
		{
			m_Ocean.position = new Vector3(playerPos.x, m_Ocean.position.y, playerPos.z);
		}
	}

	private void Init()
	{
		if (m_DockRoot == null)
		{
			GameObject dock = GameObject.Find("UnderseaBoatDock");
			if (dock != null)
			{
				m_DockRoot = dock.transform;
			}
		}
		if (m_Ocean == null)
		{
			GameObject ocean = GameObject.Find("Ocean");
			if (ocean != null)
			{
				m_Ocean = ocean.transform;
			}
		}
	}
}
