// Stand-in of NGUI: the panel that holds widgets, with its alpha and its clipping rectangle.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    [SerializeField] Vector4 mClipRange = Vector4.zero;
    [SerializeField] Vector2 mClipSoftness = new Vector2(40f, 40f);

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public UIDrawCall.Clipping clipping
    {
        get { return mClipping; }
        set { mClipping = value; }
    }

    /// <summary>
    /// The clipped area in the panel's local space: x, y its center, z, w its width and height.
    /// </summary>
    public Vector4 clipRange
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Vector2 clipSoftness
    {
        get { return mClipSoftness; }
        set { mClipSoftness = value; }
    }

    /// <summary>
    /// How far content spanning min to max must move to lie inside the clipped area (the screen when
    /// the panel has no size).
    /// </summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        float halfX = (mClipRange.z != 0f ? mClipRange.z : Screen.width) * 0.5f;
        float halfY = (mClipRange.w != 0f ? mClipRange.w : Screen.height) * 0.5f;
        Vector2 minArea = new Vector2(mClipRange.x - halfX, mClipRange.y - halfY);
        Vector2 maxArea = new Vector2(mClipRange.x + halfX, mClipRange.y + halfY);
        if (mClipping == UIDrawCall.Clipping.SoftClip)
        {
            minArea.x += mClipSoftness.x;
            minArea.y += mClipSoftness.y;
            maxArea.x -= mClipSoftness.x;
            maxArea.y -= mClipSoftness.y;
        }
        return NGUIMath.ConstrainRect(min, max, minArea, maxArea);
    }
}
