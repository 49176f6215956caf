// Stand-in of NGUI: a button that colours its target widget when pressed or disabled. NGUI keeps the enabled
// state in the button's collider; here the button keeps it, and UICamera leaves a disabled button untouched.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color pressed = new Color(0.5f, 0.5f, 0.5f, 1f);
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    [SerializeField] bool mIsEnabled = true;
    Color mColor = Color.white;
    bool mStarted = false;

    public bool isEnabled
    {
        get { return mIsEnabled; }
        set
        {
            if (mIsEnabled != value)
            {
                mIsEnabled = value;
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
            return mColor;
        }
    }

    void Start()
    {
        Init();
    }

    void OnEnable()
    {
        if (!mIsEnabled)
        {
            UpdateColor(false);
        }
    }

    void Init()
    {
        if (mStarted)
        {
            return;
        }
        mStarted = true;
        if (tweenTarget == null)
        {
            tweenTarget = gameObject;
        }
        UIWidget widget = tweenTarget.GetComponent<UIWidget>();
        if (widget != null)
        {
            mColor = widget.color;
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
        if (enabled && mIsEnabled)
        {
            Init();
            SetColor(isPressed ? pressed : mColor);
        }
    }

    public void UpdateColor(bool shouldBeEnabled)
    {
        Init();
        SetColor(shouldBeEnabled ? mColor : disabledColor);
    }
}
