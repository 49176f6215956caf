using UnityEngine;

namespace LoveDance.Client.Logic
{
	/// <summary>
	/// A set of places of a scene where roles are put (entry points, seats).
	/// </summary>
	[System.Serializable]
	public class StandPlayerPosition
	{
		public Transform[] m_PlayerPosition;
	}
}
