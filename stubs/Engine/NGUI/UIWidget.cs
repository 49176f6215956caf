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

    [SerializeField] Color mColor = Color.white;
    [SerializeField] Pivot mPivot = Pivot.Center;
    [SerializeField] int mDepth = 0;
    [SerializeField] Material mMat;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set
        {
            Color c = mColor;
            c.a = value;
            mColor = c;
        }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    public virtual Material material
    {
        get { return mMat; }
        set { mMat = value; }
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
            if (mPivot == Pivot.Top || mPivot == Pivot.Center || mPivot == Pivot.Bottom)
            {
                v.x = -0.5f;
            }
            else if (mPivot == Pivot.TopRight || mPivot == Pivot.Right || mPivot == Pivot.BottomRight)
            {
                v.x = -1f;
            }
            if (mPivot == Pivot.Left || mPivot == Pivot.Center || mPivot == Pivot.Right)
            {
                v.y = 0.5f;
            }
            else if (mPivot == Pivot.BottomLeft || mPivot == Pivot.Bottom || mPivot == Pivot.BottomRight)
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
