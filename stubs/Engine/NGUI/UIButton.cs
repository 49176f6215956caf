// Stand-in of NGUI: a button that colours its target widget when pressed or disabled.
using UnityEngine;

/// <summary>
/// NGUI keeps the enabled state in the button's collider; here the button keeps it, and UICamera leaves a
/// disabled button untouched.
/// </summary>
public class UIButton : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color pressed = new Color(0.5f, 0.5f, 0.5f, 1f);
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    [SerializeField] bool m_IsEnabled = true;
    Color m_Color = Color.white;
    bool m_Started = false;

    public bool isEnabled
    {
        get { return m_IsEnabled; }
        set
        {
            if (m_IsEnabled != value)
            {
                m_IsEnabled = value;
                UpdateColor(value);
            }
        }
    }

    /// <summary>
    /// The colour of the target widget when the button is enabled and not pressed.
    /// </summary>
    public Color defaultColor
    {
        get
        {
            Init();
            return m_Color;
        }
    }

    void Start()
    {
        Init();
    }

    void OnEnable()
    {
        if (!m_IsEnabled)
        {
            UpdateColor(false);
        }
    }

    void Init()
    {
        if (m_Started)
        {
            return;
        }
        m_Started = true;
        if (tweenTarget == null)
        {
            tweenTarget = gameObject;
        }
        UIWidget widget = tweenTarget.GetComponent<UIWidget>();
        if (widget != null)
        {
            m_Color = widget.color;
        }
    }

    void SetColor(Color c)
    {
        UIWidget widget = tweenTarget != null ? tweenTarget.GetComponent<UIWidget>() : null;
        if (widget != null)
        {
            widget.color = c;
        }
    }

    void OnPress(bool isPressed)
    {
        if (enabled && m_IsEnabled)
        {
            Init();
            SetColor(isPressed ? pressed : m_Color);
        }
    }

    public void UpdateColor(bool shouldBeEnabled)
    {
        Init();
        SetColor(shouldBeEnabled ? m_Color : disabledColor);
    }
}
