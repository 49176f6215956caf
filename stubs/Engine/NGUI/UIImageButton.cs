// Stand-in of NGUI: a button that shows the normal, pressed or disabled sprite on its target sprite.
using UnityEngine;

/// <summary>
/// NGUI keeps the enabled state in the button's collider; here the button keeps it, and UICamera leaves a
/// disabled button untouched.
/// </summary>
public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    [SerializeField] bool m_IsEnabled = true;

    public bool isEnabled
    {
        get { return m_IsEnabled; }
        set
        {
            if (m_IsEnabled != value)
            {
                m_IsEnabled = value;
                UpdateImage();
            }
        }
    }

    void Awake()
    {
        if (target == null)
        {
            target = GetComponentInChildren<UISprite>();
        }
    }

    void OnEnable()
    {
        UpdateImage();
    }

    void UpdateImage()
    {
        if (target != null)
        {
            target.spriteName = m_IsEnabled ? normalSprite : disabledSprite;
            target.MakePixelPerfect();
        }
    }

    void OnHover(bool isOver)
    {
        if (m_IsEnabled && target != null)
        {
            target.spriteName = isOver ? hoverSprite : normalSprite;
            target.MakePixelPerfect();
        }
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            if (target != null)
            {
                target.spriteName = pressedSprite;
                target.MakePixelPerfect();
            }
        }
        else
        {
            UpdateImage();
        }
    }
}
