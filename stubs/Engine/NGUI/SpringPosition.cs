// Stand-in of NGUI: springs an object to a target position.
using UnityEngine;

/// <summary>
/// On arrival it calls onFinished, sends callWhenFinished to eventReceiver and disables itself.
/// </summary>
public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    /// <summary>
    /// The target is a world position; else a local one.
    /// </summary>
    public bool worldSpace = false;
    public bool ignoreTimeScale = false;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public OnFinished onFinished;

    float m_Threshold = 0f;

    void Update()
    {
        float delta = Time.deltaTime;
        Transform t = transform;
        Vector3 current = worldSpace ? t.position : t.localPosition;
        if (m_Threshold == 0f)
        {
            m_Threshold = (target - current).magnitude * 0.001f;
        }
        current = NGUIMath.SpringLerp(current, target, strength, delta);
        bool arrived = m_Threshold >= (target - current).magnitude;
        if (arrived)
        {
            current = target;
        }
        if (worldSpace)
        {
            t.position = current;
        }
        else
        {
            t.localPosition = current;
        }
        if (arrived)
        {
            if (onFinished != null)
            {
                onFinished();
            }
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }
            enabled = false;
        }
    }

    /// <summary>
    /// Springs the object to pos (local) with that strength, using the spring already on it when there is one.
    /// </summary>
    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPosition>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        if (!sp.enabled)
        {
            sp.m_Threshold = 0f;
            sp.enabled = true;
        }
        return sp;
    }
}
