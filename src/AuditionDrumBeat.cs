/*
 * A drum pad that forwards its beat type to the audition animation on press-down, and restarts or
 * hides its own effect object on request.
 */
using LoveDance.Client.Network;
using UnityEngine;

public class AuditionDrumBeat : MonoBehaviour {
    [SerializeField]
    private AuditionAnimation m_AuditionAnimation;

    [SerializeField]
    private AuditionBeatType m_BeatType;

    [SerializeField]
    private GameObject m_Effect;

    void Start() {
        m_Effect.SetActive(false);
    }

    /// <summary>
    /// Only the press-down edge counts; releases are ignored.
    /// </summary>
    void OnPress(bool isPressed) {
        if (isPressed) {
            m_AuditionAnimation.OnDrumDown(m_BeatType);
        }
    }

    /// <summary>
    /// Deactivating first lets the effect restart even when it is already active.
    /// </summary>
    public void ShowEffect() {
        m_Effect.SetActive(false);
        m_Effect.SetActive(true);
    }

    public void OnShowTimeHide() {
        m_Effect.SetActive(false);
    }
}
