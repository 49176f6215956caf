// Stand-in of NGUI: the panel that holds widgets, with its alpha and its clipping rectangle.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] float m_Alpha = 1f;
    [SerializeField] UIDrawCall.Clipping m_Clipping = UIDrawCall.Clipping.None;
    [SerializeField] Vector4 m_ClipRange = Vector4.zero;
    [SerializeField] Vector2 m_ClipSoftness = new Vector2(40f, 40f);

    public float alpha
    {
        get { return m_Alpha; }
        set { m_Alpha = Mathf.Clamp01(value); }
    }

    public UIDrawCall.Clipping clipping
    {
        get { return m_Clipping; }
        set { m_Clipping = value; }
    }

    /// <summary>
    /// The clipped area in the panel's local space: x, y its center, z, w its width and height.
    /// </summary>
    public Vector4 clipRange
    {
        get { return m_ClipRange; }
        set { m_ClipRange = value; }
    }

    public Vector2 clipSoftness
    {
        get { return m_ClipSoftness; }
        set { m_ClipSoftness = value; }
    }

    /// <summary>
    /// How far content spanning min to max must move to lie inside the clipped area (the screen when
    /// the panel has no size).
    /// </summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        float halfX = (m_ClipRange.z != 0f ? m_ClipRange.z : Screen.width) * 0.5f;
        float halfY = (m_ClipRange.w != 0f ? m_ClipRange.w : Screen.height) * 0.5f;
        Vector2 minArea = new Vector2(m_ClipRange.x - halfX, m_ClipRange.y - halfY);
        Vector2 maxArea = new Vector2(m_ClipRange.x + halfX, m_ClipRange.y + halfY);
        if (m_Clipping == UIDrawCall.Clipping.SoftClip)
        {
            minArea.x += m_ClipSoftness.x;
            minArea.y += m_ClipSoftness.y;
            maxArea.x -= m_ClipSoftness.x;
            maxArea.y -= m_ClipSoftness.y;
        }
        return NGUIMath.ConstrainRect(min, max, minArea, maxArea);
    }
}
