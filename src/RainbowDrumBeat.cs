/*
 * Forwards press and release on a drum pad to RainbowAnimation, passing the pad's beat type only
 * on press.
 */
using UnityEngine;

public class RainbowDrumBeat : MonoBehaviour
{
    #region Variable

    [SerializeField]
    private RainbowAnimation m_Animation;
    [SerializeField]
    private RainbowBeatType m_BeatType;

    #endregion

    private void OnPress(bool isPressed)
    {
        if ( isPressed == true )
        {
            m_Animation.OnDrumDown(m_BeatType);
        }
        else
        {
            m_Animation.OnDrumUp();
        }
    }
}
