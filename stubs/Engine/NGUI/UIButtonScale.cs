// Stand-in of NGUI: scales the button's target up a little while it is pressed, by a scale tween.
using UnityEngine;

/// <summary>
/// Tweens the target to its start scale times pressed while pressed; unlike NGUI, this stub has no
/// hover scaling.
/// </summary>
public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;

    Vector3 m_Scale;
    bool m_Started = false;

    void Start()
    {
        if (!m_Started)
        {
            m_Started = true;
            if (tweenTarget == null)
            {
                tweenTarget = transform;
            }
            m_Scale = tweenTarget.localScale;
        }
    }

    void OnDisable()
    {
        if (m_Started && tweenTarget != null)
        {
            TweenScale tc = tweenTarget.GetComponent<TweenScale>();
            if (tc != null)
            {
                tc.scale = m_Scale;
                tc.enabled = false;
            }
        }
    }

    void OnPress(bool isPressed)
    {
        if (enabled)
        {
            Start();
            TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Vector3.Scale(m_Scale, pressed) : m_Scale).method = UITweener.Method.EaseInOut;
        }
    }
}
