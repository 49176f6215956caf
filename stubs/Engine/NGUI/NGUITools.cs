// Stand-in of NGUI: the helper functions the client calls.
using UnityEngine;

public static class NGUITools
{
    static string s_Clipboard = "";

    /// <summary>
    /// The system clipboard, kept in memory here.
    /// </summary>
    public static string clipboard
    {
        get { return s_Clipboard; }
        set { s_Clipboard = value ?? ""; }
    }

    /// <summary>
    /// The first component of that type on the object or on one of its parents.
    /// </summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.gameObject.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }

    /// <summary>
    /// The colour as the hex digits of a label's [rrggbb] encoding.
    /// </summary>
    public static string EncodeColor(Color c)
    {
        int i = 0xFFFFFF & (ColorToInt(c) >> 8);
        return i.ToString("X6");
    }

    static int ColorToInt(Color c)
    {
        int retVal = 0;
        retVal |= Mathf.RoundToInt(c.r * 255f) << 24;
        retVal |= Mathf.RoundToInt(c.g * 255f) << 16;
        retVal |= Mathf.RoundToInt(c.b * 255f) << 8;
        retVal |= Mathf.RoundToInt(c.a * 255f);
        return retVal;
    }

    /// <summary>
    /// Gives the object a box collider that covers its widgets, so that it receives touches.
    /// </summary>
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null)
        {
            box = go.AddComponent<BoxCollider>();
        }
        Vector3 min;
        Vector3 max;
        bool found;
        NGUIMath.CalculateRelativeWidgetBounds(go.transform, go.transform, out min, out max, out found);
        box.center = (min + max) * 0.5f;
        box.size = new Vector3(max.x - min.x, max.y - min.y, 0f);
        return box;
    }
}
