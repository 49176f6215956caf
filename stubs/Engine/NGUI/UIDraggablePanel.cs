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

    Transform mTrans;
    UIPanel mPanel;
    bool mPressed = false;
    Vector3 mMomentum = Vector3.zero;
    float mScroll = 0f;
    bool mCalculatedBounds = false;
    Vector3 mBoundsMin;
    Vector3 mBoundsMax;
    bool mIgnoreCallbacks = false;

    public UIPanel panel
    {
        get { return mPanel; }
    }

    public Vector3 currentMomentum
    {
        get { return mMomentum; }
        set { mMomentum = value; }
    }

    void Awake()
    {
        mTrans = transform;
        mPanel = GetComponent<UIPanel>();
        if (mPanel == null)
        {
            mPanel = gameObject.AddComponent<UIPanel>();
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
        if (!mCalculatedBounds)
        {
            mCalculatedBounds = true;
            bool found;
            NGUIMath.CalculateRelativeWidgetBounds(mTrans, mTrans, out mBoundsMin, out mBoundsMax, out found);
        }
        min = mBoundsMin;
        max = mBoundsMax;
    }

    /// <summary>
    /// Moves the contents back inside the clipped area: at once, or by a spring when not instant and the drag effect springs.
    /// </summary>
    public bool RestrictWithinBounds(bool instant)
    {
        Vector3 min;
        Vector3 max;
        GetBounds(out min, out max);
        Vector3 constraint = mPanel.CalculateConstrainOffset(min, max);
        if (constraint.magnitude > 0.001f)
        {
            if (!instant && dragEffect == DragEffect.MomentumAndSpring)
            {
                SpringPanel.Begin(mPanel.gameObject, mTrans.localPosition + constraint, 13f);
            }
            else
            {
                MoveRelative(constraint);
                mMomentum = Vector3.zero;
                mScroll = 0f;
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
        if (mPanel == null)
        {
            return;
        }
        if (recalculateBounds)
        {
            mCalculatedBounds = false;
        }
        if (horizontalScrollBar == null && verticalScrollBar == null)
        {
            return;
        }
        Vector3 bmin;
        Vector3 bmax;
        GetBounds(out bmin, out bmax);
        if (mPanel.clipping == UIDrawCall.Clipping.None)
        {
            return;
        }
        Vector4 clip = mPanel.clipRange;
        float extentsX = clip.z * 0.5f;
        float extentsY = clip.w * 0.5f;
        if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
        {
            extentsX -= mPanel.clipSoftness.x;
            extentsY -= mPanel.clipSoftness.y;
        }
        Vector2 min = new Vector2(clip.x - extentsX, clip.y - extentsY);
        Vector2 max = new Vector2(clip.x + extentsX, clip.y + extentsY);
        mIgnoreCallbacks = true;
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
        mIgnoreCallbacks = false;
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
        Vector4 cr = mPanel.clipRange;
        float hx = cr.z * 0.5f;
        float hy = cr.w * 0.5f;
        float left = bmin.x + hx;
        float right = bmax.x - hx;
        float bottom = bmin.y + hy;
        float top = bmax.y - hy;
        if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
        {
            left -= mPanel.clipSoftness.x;
            right += mPanel.clipSoftness.x;
            bottom -= mPanel.clipSoftness.y;
            top += mPanel.clipSoftness.y;
        }
        float ox = left + (right - left) * x;
        float oy = top + (bottom - top) * y;
        if (!updateScrollbars)
        {
            Vector3 pos = mTrans.localPosition;
            if (scale.x != 0f)
            {
                pos.x += cr.x - ox;
            }
            if (scale.y != 0f)
            {
                pos.y += cr.y - oy;
            }
            mTrans.localPosition = pos;
        }
        cr.x = ox;
        cr.y = oy;
        mPanel.clipRange = cr;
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
        mCalculatedBounds = false;
        SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, false);
        SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, true);
    }

    /// <summary>
    /// Moves the contents by an offset in local space; the clipped area moves the other way so the panel stays put.
    /// recalculateBounds measures the contents again for the scroll bars.
    /// </summary>
    public void MoveRelative(Vector3 relative, bool recalculateBounds = false)
    {
        mTrans.localPosition += relative;
        Vector4 cr = mPanel.clipRange;
        cr.x -= relative.x;
        cr.y -= relative.y;
        mPanel.clipRange = cr;
        UpdateScrollbars(recalculateBounds);
    }

    /// <summary>
    /// Moves the contents by an offset in world space.
    /// </summary>
    public void MoveAbsolute(Vector3 absolute)
    {
        Vector3 a = mTrans.InverseTransformPoint(absolute);
        Vector3 b = mTrans.InverseTransformPoint(Vector3.zero);
        MoveRelative(a - b);
    }

    /// <summary>
    /// Scrolls the contents so that the point destPos (world space) comes to dockPos, along the axes the
    /// panel moves on, and keeps them within bounds.
    /// </summary>
    public void JumpToDestPosition(Vector3 destPos, Vector3 dockPos)
    {
        Vector3 dest = mTrans.InverseTransformPoint(destPos);
        Vector3 dock = mTrans.InverseTransformPoint(dockPos);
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
        mCalculatedBounds = false;
        mPressed = pressed;
        if (pressed)
        {
            mMomentum = Vector3.zero;
            mScroll = 0f;
            DisableSpring();
        }
        else
        {
            if (restrictWithinPanel && mPanel.clipping != UIDrawCall.Clipping.None && dragEffect == DragEffect.MomentumAndSpring)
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
        if (!enabled || !gameObject.activeInHierarchy || !mPressed || UICamera.currentTouch == null)
        {
            return;
        }
        Vector2 delta = UICamera.currentTouch.delta;
        Vector3 parentScale = mTrans.parent != null ? mTrans.parent.lossyScale : Vector3.one;
        Vector3 offset = new Vector3(delta.x * parentScale.x * scale.x, delta.y * parentScale.y * scale.y, 0f);
        mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);
        MoveAbsolute(offset);
        if (restrictWithinPanel && mPanel.clipping != UIDrawCall.Clipping.None && dragEffect != DragEffect.MomentumAndSpring)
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
            if (System.Math.Sign(mScroll) != System.Math.Sign(delta))
            {
                mScroll = 0f;
            }
            mScroll += delta * scrollWheelFactor;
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
        if (!mIgnoreCallbacks)
        {
            mIgnoreCallbacks = true;
            float x = horizontalScrollBar != null ? horizontalScrollBar.scrollValue : 0f;
            float y = verticalScrollBar != null ? verticalScrollBar.scrollValue : 0f;
            SetDragAmount(x, y, false);
            mIgnoreCallbacks = false;
        }
    }

    void LateUpdate()
    {
        float delta = Time.deltaTime;
        if (!mPressed)
        {
            mMomentum -= scale * (mScroll * 0.05f);
            if (mMomentum.magnitude > 0.0001f)
            {
                mScroll = NGUIMath.SpringLerp(mScroll, 0f, 20f, delta);
                Vector3 offset = NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
                MoveAbsolute(offset);
                if (restrictWithinPanel && mPanel.clipping != UIDrawCall.Clipping.None)
                {
                    RestrictWithinBounds(false);
                }
                if (mMomentum.magnitude < 0.0001f && onDragFinished != null)
                {
                    onDragFinished();
                }
                return;
            }
        }
        mScroll = 0f;
        NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
    }
}
