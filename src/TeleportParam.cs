using UnityEngine;

/// <summary>
/// A role stepping on a teleporter of the scene (AmusementScene.OnPlayerTeleport): who, and where to.
/// </summary>
public class TeleportParam
{
	public GameObject m_Player = null;
	public Transform m_Trans = null;
}
