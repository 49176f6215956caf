// Stand-in of NGUI: tweens the alpha of the panel on its object, else of the first widget on it or under it.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIPanel mPanel;
    UIWidget mWidget;
    bool mFound = false;

    void Find()
    {
        if (!mFound)
        {
            mFound = true;
            mPanel = GetComponent<UIPanel>();
            if (mPanel == null)
            {
                mWidget = GetComponentInChildren<UIWidget>();
            }
        }
    }

    public float alpha
    {
        get
        {
            Find();
            if (mWidget != null)
            {
                return mWidget.alpha;
            }
            return mPanel != null ? mPanel.alpha : 0f;
        }
        set
        {
            Find();
            if (mWidget != null)
            {
                mWidget.alpha = value;
            }
            else if (mPanel != null)
            {
                mPanel.alpha = value;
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
