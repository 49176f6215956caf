// Stand-in of NGUI: the base of every widget (color, alpha, depth, pivot, size relative to its scale).
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    [SerializeField] Color m_Color = Color.white;
    [SerializeField] Pivot m_Pivot = Pivot.Center;
    [SerializeField] int m_Depth = 0;
    [SerializeField] Material m_Mat;

    public Color color
    {
        get { return m_Color; }
        set { m_Color = value; }
    }

    public float alpha
    {
        get { return m_Color.a; }
        set
        {
            Color c = m_Color;
            c.a = value;
            m_Color = c;
        }
    }

    public int depth
    {
        get { return m_Depth; }
        set { m_Depth = value; }
    }

    public Pivot pivot
    {
        get { return m_Pivot; }
        set { m_Pivot = value; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    public virtual Material material
    {
        get { return m_Mat; }
        set { m_Mat = value; }
    }

    public virtual Texture mainTexture
    {
        get
        {
            Material mat = material;
            return mat != null ? mat.mainTexture : null;
        }
        set
        {
            Material mat = material;
            if (mat != null)
            {
                mat.mainTexture = value;
            }
        }
    }

    /// <summary>
    /// The size of the widget in units of its local scale.
    /// </summary>
    public virtual Vector2 relativeSize
    {
        get { return Vector2.one; }
    }

    /// <summary>
    /// Where the pivot lies, as a fraction of the size: x 0 (left) to -1 (right), y 0 (top) to 1 (bottom).
    /// </summary>
    public Vector2 pivotOffset
    {
        get
        {
            Vector2 v = Vector2.zero;
            if (m_Pivot == Pivot.Top || m_Pivot == Pivot.Center || m_Pivot == Pivot.Bottom)
            {
                v.x = -0.5f;
            }
            else if (m_Pivot == Pivot.TopRight || m_Pivot == Pivot.Right || m_Pivot == Pivot.BottomRight)
            {
                v.x = -1f;
            }
            if (m_Pivot == Pivot.Left || m_Pivot == Pivot.Center || m_Pivot == Pivot.Right)
            {
                v.y = 0.5f;
            }
            else if (m_Pivot == Pivot.BottomLeft || m_Pivot == Pivot.Bottom || m_Pivot == Pivot.BottomRight)
            {
                v.y = 1f;
            }
            return v;
        }
    }

    /// <summary>
    /// Rounds the position and the scale to whole pixels.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = cachedTransform.localPosition;
        pos.x = Mathf.RoundToInt(pos.x);
        pos.y = Mathf.RoundToInt(pos.y);
        pos.z = Mathf.RoundToInt(pos.z);
        cachedTransform.localPosition = pos;
        Vector3 scale = cachedTransform.localScale;
        cachedTransform.localScale = new Vector3(Mathf.RoundToInt(scale.x), Mathf.RoundToInt(scale.y), 1f);
    }
}
