using UnityEngine;

/// <summary>
/// The heart effects beside each team's mark: one effect a level, only the team's current level
/// shown.
/// </summary>
public class HeartBeatEffectControl : MonoBehaviour
{
	[SerializeField]
	private GameObject[] m_LeftEffects = new GameObject[0];
	[SerializeField]
	private GameObject[] m_RightEffects = new GameObject[0];

	/// <summary>
	/// team is 1 (left) or 2 (right); level 1 is the first effect.
	/// </summary>
	public void SetHeartEffectLev(int team, byte level)
	{
		GameObject[] effects = team == (int)HeartBeatTeam.LEFT ? m_LeftEffects : m_RightEffects;
		for (int i = 0; i < effects.Length; i++)
		{
			effects[i].SetActive(i == level - 1);
		}
	}
}
