/*
 * Forwards press, release and drag events on this object to the matching m_Animation methods.
 */
using UnityEngine;

public class RhythmTouch : MonoBehaviour 
{
	[SerializeField]
	private RhythmAnimation m_Animation;

	#region unity event function
	private void OnPress( bool isPressed )
	{
		if ( isPressed )
		{
			m_Animation.OnPress_Blocking();
		}
		else
		{
			m_Animation.OnRelease_Blocking();
		}
	}
	
	private void OnDrag( Vector2 delta )
	{
		m_Animation.OnDrag_Blocking(delta);
	}
	#endregion
}
