/*
 * A drum hit area that forwards each press, not the release, to the match object as an OnDrumBeat
 * message. EnableClick turns the collider on or off so touches are accepted or ignored, and
 * PlayDrumBeating fires the click effect FSM if one is assigned.
 */
using UnityEngine;


public class TranditionalDrumBeat : MonoBehaviour
{
    [SerializeField]
    CTranditionalMatch m_Match;
	[SerializeField]
	BoxCollider m_collider;
	[SerializeField]
	PlayMakerFSM m_DrumClickEffect;
	
	
	public bool EnableClick
	{
		set
		{
			m_collider.enabled = value;
		}
	}
	
	
	public void OnPress(bool bPress)
	{
		if (bPress)
		{
			// DontRequireReceiver keeps the message from raising an error when no handler exists.
			m_Match.gameObject.SendMessage("OnDrumBeat", null, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	public void PlayDrumBeating()
	{
		if (m_DrumClickEffect)
		{
			m_DrumClickEffect.SendEvent("clickeffect");
		}
	}
}
