// Stand-in of iTween: tweens of position, scale, rotation and values.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A tween is a component on the object it changes. It advances in Update by Time.deltaTime over "time"
/// seconds (after "delay"), eased by "easetype"; when done it sets the final value, removes itself and sends
/// "oncomplete" (with "oncompleteparams") to "oncompletetarget" (its own object by default). A value tween
/// sends each value to "onupdate".
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInOutCubic,
        easeOutExpo,
        linear,
        easeOutBounce,
        easeInBack,
        easeOutBack,
        easeInOutBack,
    }

    string m_Type;
    Hashtable m_Args;
    float m_Time = 1f;
    float m_Delay = 0f;
    EaseType m_Ease = EaseType.easeOutExpo;
    bool m_IsLocal = false;
    bool m_Running = false;
    bool m_Stopped = false;
    float m_RunningTime = 0f;
    float m_Percentage = 0f;
    Vector3 m_From;
    Vector3 m_To;
    float m_FromValue;
    float m_ToValue;

    /// <summary>
    /// A Hashtable of the arguments given as name, value, name, value...
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length - 1; i += 2)
        {
            hash.Add(args[i], args[i + 1]);
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    /// <summary>
    /// Moves to "position" (a Vector3 or a Transform) or to "x", "y", "z"; in local space when "islocal".
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "move");
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    /// <summary>
    /// Scales to "scale" (a Vector3 or a Transform) or to "x", "y", "z" (the axes not given keep their scale).
    /// </summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "scale");
    }

    /// <summary>
    /// Rotates to the Euler angles "rotation" (a Vector3 or a Transform) or "x", "y", "z", the short way round.
    /// </summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "rotate");
    }

    /// <summary>
    /// Runs a float from "from" to "to", sending each value to "onupdate" on "onupdatetarget".
    /// </summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "value");
    }

    /// <summary>
    /// Stops and removes every tween on the object, with no callbacks.
    /// </summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween item in target.GetComponents<iTween>())
        {
            item.Dispose();
        }
    }

    static void Launch(GameObject target, Hashtable args, string type)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_Type = type;
        tween.m_Args = CleanArgs(args);
        tween.RetrieveArgs();
    }

    /// <summary>
    /// The arguments with lower-case names and whole or double numbers made floats, as iTween reads them.
    /// </summary>
    static Hashtable CleanArgs(Hashtable args)
    {
        Hashtable clean = new Hashtable(args.Count);
        foreach (DictionaryEntry item in args)
        {
            object value = item.Value;
            if (value is int || value is double || value is long)
            {
                value = Convert.ToSingle(value);
            }
            clean[item.Key.ToString().ToLowerInvariant()] = value;
        }
        return clean;
    }

    float GetFloat(string name, float fallback)
    {
        return m_Args.Contains(name) ? Convert.ToSingle(m_Args[name]) : fallback;
    }

    void RetrieveArgs()
    {
        m_Time = GetFloat("time", 1f);
        m_Delay = GetFloat("delay", 0f);
        m_IsLocal = m_Args.Contains("islocal") && (bool)m_Args["islocal"];
        object ease = m_Args["easetype"];
        if (ease is EaseType)
        {
            m_Ease = (EaseType)ease;
        }
        else if (ease is string)
        {
            EaseType parsed;
            if (Enum.TryParse((string)ease, true, out parsed))
            {
                m_Ease = parsed;
            }
        }
    }

    void Update()
    {
        if (m_Stopped)
        {
            return;
        }
        if (!m_Running)
        {
            if (m_Delay > 0f)
            {
                m_Delay -= Time.deltaTime;
                return;
            }
            TweenStart();
        }
        if (m_Percentage < 1f)
        {
            Apply(m_Percentage);
            m_RunningTime += Time.deltaTime;
            m_Percentage = m_Time > 0f ? m_RunningTime / m_Time : 1f;
        }
        else
        {
            TweenComplete();
        }
    }

    void TweenStart()
    {
        ConflictCheck();
        GenerateTargets();
        m_Running = true;
        m_RunningTime = 0f;
        m_Percentage = m_Time > 0f ? 0f : 1f;
    }

    /// <summary>
    /// A tween of the same kind that is already running on the object gives way to this one.
    /// </summary>
    void ConflictCheck()
    {
        if (m_Type == "value")
        {
            return;
        }
        foreach (iTween item in GetComponents<iTween>())
        {
            if (item != this && item.m_Running && !item.m_Stopped && item.m_Type == m_Type)
            {
                item.Dispose();
            }
        }
    }

    Vector3 TargetVector(string name, Vector3 current, Func<Transform, Vector3> fromTransform)
    {
        object value = m_Args[name];
        if (value is Vector3)
        {
            return (Vector3)value;
        }
        if (value is Transform)
        {
            return fromTransform((Transform)value);
        }
        return new Vector3(GetFloat("x", current.x), GetFloat("y", current.y), GetFloat("z", current.z));
    }

    void GenerateTargets()
    {
        Transform t = transform;
        switch (m_Type)
        {
            case "move":
                m_From = m_IsLocal ? t.localPosition : t.position;
                m_To = TargetVector("position", m_From, tr => m_IsLocal ? tr.localPosition : tr.position);
                break;
            case "scale":
                m_From = t.localScale;
                m_To = TargetVector("scale", m_From, tr => tr.localScale);
                break;
            case "rotate":
                m_From = m_IsLocal ? t.localEulerAngles : t.eulerAngles;
                m_To = TargetVector("rotation", m_From, tr => m_IsLocal ? tr.localEulerAngles : tr.eulerAngles);
                m_To = new Vector3(Clerp(m_From.x, m_To.x, 1f), Clerp(m_From.y, m_To.y, 1f), Clerp(m_From.z, m_To.z, 1f));
                break;
            case "value":
                m_FromValue = GetFloat("from", 0f);
                m_ToValue = GetFloat("to", 0f);
                break;
        }
    }

    void Apply(float percentage)
    {
        Transform t = transform;
        Vector3 v = new Vector3(Ease(m_From.x, m_To.x, percentage), Ease(m_From.y, m_To.y, percentage), Ease(m_From.z, m_To.z, percentage));
        switch (m_Type)
        {
            case "move":
                if (m_IsLocal)
                {
                    t.localPosition = v;
                }
                else
                {
                    t.position = v;
                }
                break;
            case "scale":
                t.localScale = v;
                break;
            case "rotate":
                if (m_IsLocal)
                {
                    t.localRotation = Quaternion.Euler(v);
                }
                else
                {
                    t.rotation = Quaternion.Euler(v);
                }
                break;
            case "value":
                m_Args["onupdateparams"] = Ease(m_FromValue, m_ToValue, percentage);
                CallBack("onupdate");
                break;
        }
    }

    void TweenComplete()
    {
        m_Running = false;
        Apply(1f);
        Dispose();
        CallBack("oncomplete");
    }

    void Dispose()
    {
        m_Stopped = true;
        enabled = false;
        Destroy(this);
    }

    void CallBack(string callbackType)
    {
        if (!m_Args.Contains(callbackType))
        {
            return;
        }
        GameObject target = m_Args.Contains(callbackType + "target") ? (GameObject)m_Args[callbackType + "target"] : gameObject;
        string method = m_Args[callbackType] as string;
        if (method == null)
        {
            Debug.LogError("iTween Error: Callback method references must be passed as a String!");
            return;
        }
        target.SendMessage(method, m_Args[callbackType + "params"], SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The angle from start towards end by value, the short way round the circle.
    /// </summary>
    static float Clerp(float start, float end, float value)
    {
        const float half = 180f;
        if (end - start < -half)
        {
            return start + (360f - start + end) * value;
        }
        if (end - start > half)
        {
            return start - (360f - end + start) * value;
        }
        return start + (end - start) * value;
    }

    float Ease(float start, float end, float value)
    {
        if (value >= 1f)
        {
            return end;
        }
        float s = 1.70158f;
        switch (m_Ease)
        {
            case EaseType.linear:
                return Mathf.Lerp(start, end, value);
            case EaseType.easeInOutCubic:
                value /= 0.5f;
                end -= start;
                if (value < 1f)
                {
                    return end / 2f * value * value * value + start;
                }
                value -= 2f;
                return end / 2f * (value * value * value + 2f) + start;
            case EaseType.easeOutBounce:
                end -= start;
                if (value < 1f / 2.75f)
                {
                    return end * (7.5625f * value * value) + start;
                }
                if (value < 2f / 2.75f)
                {
                    value -= 1.5f / 2.75f;
                    return end * (7.5625f * value * value + 0.75f) + start;
                }
                if (value < 2.5f / 2.75f)
                {
                    value -= 2.25f / 2.75f;
                    return end * (7.5625f * value * value + 0.9375f) + start;
                }
                value -= 2.625f / 2.75f;
                return end * (7.5625f * value * value + 0.984375f) + start;
            case EaseType.easeInBack:
                end -= start;
                return end * value * value * ((s + 1f) * value - s) + start;
            case EaseType.easeOutBack:
                end -= start;
                value -= 1f;
                return end * (value * value * ((s + 1f) * value + s) + 1f) + start;
            case EaseType.easeInOutBack:
                end -= start;
                value /= 0.5f;
                s *= 1.525f;
                if (value < 1f)
                {
                    return end / 2f * (value * value * ((s + 1f) * value - s)) + start;
                }
                value -= 2f;
                return end / 2f * (value * value * ((s + 1f) * value + s) + 2f) + start;
            default:
                end -= start;
                return end * (-(float)Math.Pow(2, -10 * value) + 1f) + start;
        }
    }
}
