// Stand-in of NGUI: a scroll bar, its value (0 to 1) and the size of its bar; it draws nothing.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    public delegate void OnScrollBarChange(UIScrollBar sb);

    public OnScrollBarChange onChange;

    [SerializeField] float mScroll = 0f;
    [SerializeField] float mSize = 1f;

    public float scrollValue
    {
        get { return mScroll; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mScroll != val)
            {
                mScroll = val;
                if (onChange != null)
                {
                    onChange(this);
                }
            }
        }
    }

    public float barSize
    {
        get { return mSize; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mSize != val)
            {
                mSize = val;
                if (onChange != null)
                {
                    onChange(this);
                }
            }
        }
    }
}
