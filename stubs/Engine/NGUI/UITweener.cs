// Stand-in of NGUI: the base of the tweens.
using UnityEngine;

/// <summary>
/// A tween advances in Update by Time.deltaTime, from 0 to 1 over its duration (after its delay), and when
/// done sets the final value, calls onFinished, sends callWhenFinished to eventReceiver and disables itself.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public delegate void OnFinished(UITweener tween);

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay = 0f;
    public float duration = 1f;
    public bool steeperCurves = false;
    public OnFinished onFinished;
    public GameObject eventReceiver;
    public string callWhenFinished;

    bool m_Started = false;
    float m_StartTime = 0f;
    float m_Duration = 0f;
    float m_AmountPerDelta = 1000f;
    float m_Factor = 0f;

    float amountPerDelta
    {
        get
        {
            if (m_Duration != duration)
            {
                m_Duration = duration;
                m_AmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f);
            }
            return m_AmountPerDelta;
        }
    }

    /// <summary>
    /// How far the tween has come, 0 to 1.
    /// </summary>
    public float tweenFactor
    {
        get { return m_Factor; }
    }

    void Start()
    {
        Update();
    }

    void Update()
    {
        float delta = Time.deltaTime;
        float time = Time.time;
        if (!m_Started)
        {
            m_Started = true;
            m_StartTime = time + delay;
        }
        if (time < m_StartTime)
        {
            return;
        }
        m_Factor += amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (m_Factor > 1f)
            {
                m_Factor -= (float)System.Math.Floor(m_Factor);
            }
        }
        else if (style == Style.PingPong)
        {
            if (m_Factor > 1f)
            {
                m_Factor = 1f - (m_Factor - (float)System.Math.Floor(m_Factor));
                m_AmountPerDelta = -m_AmountPerDelta;
            }
            else if (m_Factor < 0f)
            {
                m_Factor = -m_Factor;
                m_Factor -= (float)System.Math.Floor(m_Factor);
                m_AmountPerDelta = -m_AmountPerDelta;
            }
        }
        if (style == Style.Once && (m_Factor > 1f || m_Factor < 0f))
        {
            m_Factor = Mathf.Clamp01(m_Factor);
            Sample(m_Factor, true);
            if (onFinished != null)
            {
                onFinished(this);
            }
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }
            // A callback may have played the tween again; it stops only when it is still at its end.
            if ((m_Factor == 1f && m_AmountPerDelta > 0f) || (m_Factor == 0f && m_AmountPerDelta < 0f))
            {
                enabled = false;
            }
        }
        else
        {
            Sample(m_Factor, false);
        }
    }

    /// <summary>
    /// Applies the value at the factor, shaped by the method.
    /// </summary>
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (method == Method.EaseIn)
        {
            val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
            if (steeperCurves)
            {
                val *= val;
            }
        }
        else if (method == Method.EaseOut)
        {
            val = Mathf.Sin(0.5f * Mathf.PI * val);
            if (steeperCurves)
            {
                val = 1f - val;
                val = 1f - val * val;
            }
        }
        else if (method == Method.EaseInOut)
        {
            const float pi2 = Mathf.PI * 2f;
            val = val - Mathf.Sin(val * pi2) / pi2;
            if (steeperCurves)
            {
                val = val * 2f - 1f;
                float sign = val < 0f ? -1f : 1f;
                val = 1f - Mathf.Abs(val);
                val = 1f - val * val;
                val = sign * val * 0.5f + 0.5f;
            }
        }
        else if (method == Method.BounceIn)
        {
            val = BounceLogic(val);
        }
        else if (method == Method.BounceOut)
        {
            val = 1f - BounceLogic(1f - val);
        }
        OnUpdate(val, isFinished);
    }

    static float BounceLogic(float val)
    {
        if (val < 0.363636f)
        {
            val = 7.5685f * val * val;
        }
        else if (val < 0.727272f)
        {
            val = 7.5625f * (val -= 0.545454f) * val + 0.75f;
        }
        else if (val < 0.909090f)
        {
            val = 7.5625f * (val -= 0.818181f) * val + 0.9375f;
        }
        else
        {
            val = 7.5625f * (val -= 0.9545454f) * val + 0.984375f;
        }
        return val;
    }

    /// <summary>
    /// Plays the tween towards its end (forward) or back towards its start.
    /// </summary>
    public void Play(bool forward)
    {
        m_AmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward)
        {
            m_AmountPerDelta = -m_AmountPerDelta;
        }
        enabled = true;
    }

    /// <summary>
    /// Puts the tween back at the beginning of its direction (its start, or its end when playing back) and applies that value.
    /// </summary>
    public void Reset()
    {
        m_Started = false;
        m_Factor = m_AmountPerDelta < 0f ? 1f : 0f;
        Sample(m_Factor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>
    /// The tween of that type on the object (added when there is none), set to play once forward over the duration.
    /// </summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.m_Started = false;
        comp.duration = duration;
        comp.m_Factor = 0f;
        comp.m_AmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.onFinished = null;
        comp.enabled = true;
        return comp;
    }
}
