// Stand-in of NGUI: a scroll bar, its value (0 to 1) and the size of its bar; it draws nothing.
using UnityEngine;

/// <summary>
/// Only code sets the value here; NGUI's scroll bar also follows drags on its sprites.
/// </summary>
public class UIScrollBar : MonoBehaviour
{
    public delegate void OnScrollBarChange(UIScrollBar sb);

    public OnScrollBarChange onChange;

    [SerializeField] float m_Scroll = 0f;
    [SerializeField] float m_Size = 1f;

    public float scrollValue
    {
        get { return m_Scroll; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (m_Scroll != val)
            {
                m_Scroll = val;
                if (onChange != null)
                {
                    onChange(this);
                }
            }
        }
    }

    public float barSize
    {
        get { return m_Size; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (m_Size != val)
            {
                m_Size = val;
                if (onChange != null)
                {
                    onChange(this);
                }
            }
        }
    }
}
