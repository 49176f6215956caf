// Stand-in of NGUI: tweens the alpha of the panel on its object, else of the first widget on it or under it.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIPanel m_Panel;
    UIWidget m_Widget;
    bool m_Found = false;

    void Find()
    {
        if (!m_Found)
        {
            m_Found = true;
            m_Panel = GetComponent<UIPanel>();
            if (m_Panel == null)
            {
                m_Widget = GetComponentInChildren<UIWidget>();
            }
        }
    }

    public float alpha
    {
        get
        {
            Find();
            if (m_Widget != null)
            {
                return m_Widget.alpha;
            }
            return m_Panel != null ? m_Panel.alpha : 0f;
        }
        set
        {
            Find();
            if (m_Widget != null)
            {
                m_Widget.alpha = value;
            }
            else if (m_Panel != null)
            {
                m_Panel.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        alpha = Mathf.Lerp(from, to, factor);
    }

    /// <summary>
    /// Tweens the alpha from what it is to a over the duration.
    /// </summary>
    public static TweenAlpha Begin(GameObject go, float duration, float a)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.alpha;
        comp.to = a;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
