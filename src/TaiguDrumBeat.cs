/*
 * On press and on release, sends its beat type to the target as OnDrumDown or OnDrumUp; a missing
 * receiver is ignored.
 */
using UnityEngine;

public class TaiguDrumBeat : MonoBehaviour
{
	[SerializeField]
	GameObject m_Target;
	[SerializeField]
	TaiguBeatType m_BeatType;
	
	void OnPress(bool isPressed)
	{
		if(isPressed)
			m_Target.SendMessage("OnDrumDown", m_BeatType, SendMessageOptions.DontRequireReceiver);
		else
			m_Target.SendMessage("OnDrumUp", m_BeatType, SendMessageOptions.DontRequireReceiver);
	}
}
