// Stand-in of NGUI: springs a panel's contents to a target position.
using UnityEngine;

/// <summary>
/// Springs the contents to a target local position, moving the clipped area the other way; on arrival it
/// disables itself and calls onFinished.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    UIPanel m_Panel;
    UIDraggablePanel m_Drag;
    float m_Threshold = 0f;

    void Start()
    {
        m_Panel = GetComponent<UIPanel>();
        m_Drag = GetComponent<UIDraggablePanel>();
    }

    void Update()
    {
        float delta = Time.deltaTime;
        Transform t = transform;
        if (m_Threshold == 0f)
        {
            m_Threshold = (target - t.localPosition).magnitude * 0.005f;
        }
        bool trigger = false;
        Vector3 before = t.localPosition;
        Vector3 after = NGUIMath.SpringLerp(before, target, strength, delta);
        if (m_Threshold >= (after - target).magnitude)
        {
            after = target;
            enabled = false;
            trigger = true;
        }
        t.localPosition = after;
        Vector3 offset = after - before;
        if (m_Panel != null)
        {
            Vector4 cr = m_Panel.clipRange;
            cr.x -= offset.x;
            cr.y -= offset.y;
            m_Panel.clipRange = cr;
        }
        if (m_Drag != null)
        {
            m_Drag.UpdateScrollbars(false);
        }
        if (trigger && onFinished != null)
        {
            onFinished();
        }
    }

    /// <summary>
    /// Springs the panel's object to pos (local) with that strength, using the spring already on it when there is one.
    /// </summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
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
