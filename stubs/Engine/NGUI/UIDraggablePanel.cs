// Stand-in of NGUI: a clipped panel whose contents are dragged and scrolled, kept within their bounds by a spring.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
    public enum DragEffect
    {
        None,
        Momentum,
        MomentumAndSpring,
    }

    public delegate void OnDragFinished();

    public bool restrictWithinPanel = true;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;

    /// <summary>
    /// The axes the contents move along (0 keeps an axis still).
    /// </summary>
    public Vector3 scale = Vector3.one;
    public float scrollWheelFactor = 0f;
    public float momentumAmount = 35f;

    /// <summary>
    /// Where ResetPosition puts the contents: 0 to 1 from the left/top to the right/bottom end.
    /// </summary>
    public Vector2 relativePositionOnReset = Vector2.zero;
    public UIScrollBar horizontalScrollBar;
    public UIScrollBar verticalScrollBar;
    public OnDragFinished onDragFinished;

    Transform m_Trans;
    UIPanel m_Panel;
    bool m_Pressed = false;
    Vector3 m_Momentum = Vector3.zero;
    float m_Scroll = 0f;
    bool m_CalculatedBounds = false;
    Vector3 m_BoundsMin;
    Vector3 m_BoundsMax;
    bool m_IgnoreCallbacks = false;

    public UIPanel panel
    {
        get { return m_Panel; }
    }

    void Awake()
    {
        m_Trans = transform;
        m_Panel = GetComponent<UIPanel>();
        if (m_Panel == null)
        {
            m_Panel = gameObject.AddComponent<UIPanel>();
        }
    }

    void Start()
    {
        UpdateScrollbars(true);
        if (horizontalScrollBar != null)
        {
            horizontalScrollBar.onChange += OnHorizontalBar;
        }
        if (verticalScrollBar != null)
        {
            verticalScrollBar.onChange += OnVerticalBar;
        }
    }

    /// <summary>
    /// The box of the widgets under the panel, in its local space.
    /// </summary>
    void GetBounds(out Vector3 min, out Vector3 max)
    {
        if (!m_CalculatedBounds)
        {
            m_CalculatedBounds = true;
            bool found;
            NGUIMath.CalculateRelativeWidgetBounds(m_Trans, m_Trans, out m_BoundsMin, out m_BoundsMax, out found);
        }
        min = m_BoundsMin;
        max = m_BoundsMax;
    }

    /// <summary>
    /// Moves the contents back inside the clipped area: at once, or by a spring when not instant and the drag effect springs.
    /// </summary>
    public bool RestrictWithinBounds(bool instant)
    {
        Vector3 min;
        Vector3 max;
        GetBounds(out min, out max);
        Vector3 constraint = m_Panel.CalculateConstrainOffset(min, max);
        if (constraint.magnitude > 0.001f)
        {
            if (!instant && dragEffect == DragEffect.MomentumAndSpring)
            {
                SpringPanel.Begin(m_Panel.gameObject, m_Trans.localPosition + constraint, 13f);
            }
            else
            {
                MoveRelative(constraint);
                m_Momentum = Vector3.zero;
                m_Scroll = 0f;
            }
            return true;
        }
        return false;
    }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null)
        {
            sp.enabled = false;
        }
    }

    /// <summary>
    /// Sets the scroll bars from where the clipped area lies on the contents; recalculateBounds measures the contents again.
    /// </summary>
    public void UpdateScrollbars(bool recalculateBounds)
    {
        if (m_Panel == null)
        {
            return;
        }
        if (recalculateBounds)
        {
            m_CalculatedBounds = false;
        }
        if (horizontalScrollBar == null && verticalScrollBar == null)
        {
            return;
        }
        Vector3 bmin;
        Vector3 bmax;
        GetBounds(out bmin, out bmax);
        if (m_Panel.clipping == UIDrawCall.Clipping.None)
        {
            return;
        }
        Vector4 clip = m_Panel.clipRange;
        float extentsX = clip.z * 0.5f;
        float extentsY = clip.w * 0.5f;
        if (m_Panel.clipping == UIDrawCall.Clipping.SoftClip)
        {
            extentsX -= m_Panel.clipSoftness.x;
            extentsY -= m_Panel.clipSoftness.y;
        }
        Vector2 min = new Vector2(clip.x - extentsX, clip.y - extentsY);
        Vector2 max = new Vector2(clip.x + extentsX, clip.y + extentsY);
        m_IgnoreCallbacks = true;
        if (horizontalScrollBar != null && bmax.x > bmin.x)
        {
            float contentSize = bmax.x - bmin.x;
            float contentMin = Mathf.Clamp01((min.x - bmin.x) / contentSize);
            float contentMax = Mathf.Clamp01((bmax.x - max.x) / contentSize);
            float padding = contentMin + contentMax;
            horizontalScrollBar.barSize = 1f - padding;
            horizontalScrollBar.scrollValue = padding > 0.001f ? contentMin / padding : 0f;
        }
        if (verticalScrollBar != null && bmax.y > bmin.y)
        {
            float contentSize = bmax.y - bmin.y;
            float contentMin = Mathf.Clamp01((min.y - bmin.y) / contentSize);
            float contentMax = Mathf.Clamp01((bmax.y - max.y) / contentSize);
            float padding = contentMin + contentMax;
            verticalScrollBar.barSize = 1f - padding;
            verticalScrollBar.scrollValue = padding > 0.001f ? 1f - contentMin / padding : 0f;
        }
        m_IgnoreCallbacks = false;
    }

    /// <summary>
    /// Shows the part of the contents at x (0 left, 1 right) and y (0 top, 1 bottom).
    /// </summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        DisableSpring();
        Vector3 bmin;
        Vector3 bmax;
        GetBounds(out bmin, out bmax);
        if (bmin.x == bmax.x || bmin.y == bmax.y)
        {
            return;
        }
        Vector4 cr = m_Panel.clipRange;
        float hx = cr.z * 0.5f;
        float hy = cr.w * 0.5f;
        float left = bmin.x + hx;
        float right = bmax.x - hx;
        float bottom = bmin.y + hy;
        float top = bmax.y - hy;
        if (m_Panel.clipping == UIDrawCall.Clipping.SoftClip)
        {
            left -= m_Panel.clipSoftness.x;
            right += m_Panel.clipSoftness.x;
            bottom -= m_Panel.clipSoftness.y;
            top += m_Panel.clipSoftness.y;
        }
        float ox = left + (right - left) * x;
        float oy = top + (bottom - top) * y;
        if (!updateScrollbars)
        {
            Vector3 pos = m_Trans.localPosition;
            if (scale.x != 0f)
            {
                pos.x += cr.x - ox;
            }
            if (scale.y != 0f)
            {
                pos.y += cr.y - oy;
            }
            m_Trans.localPosition = pos;
        }
        cr.x = ox;
        cr.y = oy;
        m_Panel.clipRange = cr;
        if (updateScrollbars)
        {
            UpdateScrollbars(false);
        }
    }

    /// <summary>
    /// Measures the contents again and shows them from relativePositionOnReset (the top left by default).
    /// </summary>
    public void ResetPosition()
    {
        m_CalculatedBounds = false;
        SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, false);
        SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, true);
    }

    /// <summary>
    /// Moves the contents by an offset in local space; the clipped area moves the other way so the panel stays put.
    /// recalculateBounds measures the contents again for the scroll bars.
    /// </summary>
    public void MoveRelative(Vector3 relative, bool recalculateBounds = false)
    {
        m_Trans.localPosition += relative;
        Vector4 cr = m_Panel.clipRange;
        cr.x -= relative.x;
        cr.y -= relative.y;
        m_Panel.clipRange = cr;
        UpdateScrollbars(recalculateBounds);
    }

    /// <summary>
    /// Moves the contents by an offset in world space.
    /// </summary>
    public void MoveAbsolute(Vector3 absolute)
    {
        Vector3 a = m_Trans.InverseTransformPoint(absolute);
        Vector3 b = m_Trans.InverseTransformPoint(Vector3.zero);
        MoveRelative(a - b);
    }

    /// <summary>
    /// Scrolls the contents so that the point destPos (world space) comes to dockPos, along the axes the
    /// panel moves on, and keeps them within bounds.
    /// </summary>
    public void JumpToDestPosition(Vector3 destPos, Vector3 dockPos)
    {
        Vector3 dest = m_Trans.InverseTransformPoint(destPos);
        Vector3 dock = m_Trans.InverseTransformPoint(dockPos);
        Vector3 offset = new Vector3(scale.x != 0f ? dock.x - dest.x : 0f, scale.y != 0f ? dock.y - dest.y : 0f, 0f);
        DisableSpring();
        MoveRelative(offset);
        RestrictWithinBounds(true);
    }

    /// <summary>
    /// A press on the contents starts a drag; the release springs them back within bounds.
    /// </summary>
    public void Press(bool pressed)
    {
        if (!enabled || !gameObject.activeInHierarchy)
        {
            return;
        }
        m_CalculatedBounds = false;
        m_Pressed = pressed;
        if (pressed)
        {
            m_Momentum = Vector3.zero;
            m_Scroll = 0f;
            DisableSpring();
        }
        else
        {
            if (restrictWithinPanel && m_Panel.clipping != UIDrawCall.Clipping.None && dragEffect == DragEffect.MomentumAndSpring)
            {
                RestrictWithinBounds(false);
            }
            if (onDragFinished != null)
            {
                onDragFinished();
            }
        }
    }

    /// <summary>
    /// Drags the contents by the current touch's move (screen pixels, taken as pixels of the panel's parent).
    /// </summary>
    public void Drag()
    {
        if (!enabled || !gameObject.activeInHierarchy || !m_Pressed || UICamera.currentTouch == null)
        {
            return;
        }
        Vector2 delta = UICamera.currentTouch.delta;
        Vector3 parentScale = m_Trans.parent != null ? m_Trans.parent.lossyScale : Vector3.one;
        Vector3 offset = new Vector3(delta.x * parentScale.x * scale.x, delta.y * parentScale.y * scale.y, 0f);
        m_Momentum = Vector3.Lerp(m_Momentum, m_Momentum + offset * (0.01f * momentumAmount), 0.67f);
        MoveAbsolute(offset);
        if (restrictWithinPanel && m_Panel.clipping != UIDrawCall.Clipping.None && dragEffect != DragEffect.MomentumAndSpring)
        {
            RestrictWithinBounds(true);
        }
    }

    /// <summary>
    /// Scrolls by the wheel (or a button) amount; the move is applied over the next frames.
    /// </summary>
    public void Scroll(float delta)
    {
        if (enabled && gameObject.activeInHierarchy && scrollWheelFactor != 0f)
        {
            DisableSpring();
            if (System.Math.Sign(m_Scroll) != System.Math.Sign(delta))
            {
                m_Scroll = 0f;
            }
            m_Scroll += delta * scrollWheelFactor;
        }
    }

    void OnHorizontalBar(UIScrollBar sb)
    {
        OnScrollBar();
    }

    void OnVerticalBar(UIScrollBar sb)
    {
        OnScrollBar();
    }

    void OnScrollBar()
    {
        if (!m_IgnoreCallbacks)
        {
            m_IgnoreCallbacks = true;
            float x = horizontalScrollBar != null ? horizontalScrollBar.scrollValue : 0f;
            float y = verticalScrollBar != null ? verticalScrollBar.scrollValue : 0f;
            SetDragAmount(x, y, false);
            m_IgnoreCallbacks = false;
        }
    }

    void LateUpdate()
    {
        float delta = Time.deltaTime;
        if (!m_Pressed)
        {
            m_Momentum -= scale * (m_Scroll * 0.05f);
            if (m_Momentum.magnitude > 0.0001f)
            {
                m_Scroll = NGUIMath.SpringLerp(m_Scroll, 0f, 20f, delta);
                Vector3 offset = NGUIMath.SpringDampen(ref m_Momentum, 9f, delta);
                MoveAbsolute(offset);
                if (restrictWithinPanel && m_Panel.clipping != UIDrawCall.Clipping.None)
                {
                    RestrictWithinBounds(false);
                }
                if (m_Momentum.magnitude < 0.0001f && onDragFinished != null)
                {
                    onDragFinished();
                }
                return;
            }
        }
        m_Scroll = 0f;
        NGUIMath.SpringDampen(ref m_Momentum, 9f, delta);
    }
}
