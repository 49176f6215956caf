// Stand-in of NGUI: a button that shows the normal, pressed or disabled sprite on its target sprite.
// NGUI keeps the enabled state in the button's collider; here the button keeps it, and UICamera leaves a
// disabled button untouched.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    [SerializeField] bool mIsEnabled = true;

    public bool isEnabled
    {
        get { return mIsEnabled; }
        set
        {
            if (mIsEnabled != value)
            {
                mIsEnabled = value;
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
            target.spriteName = mIsEnabled ? normalSprite : disabledSprite;
            target.MakePixelPerfect();
        }
    }

    void OnHover(bool isOver)
    {
        if (mIsEnabled && target != null)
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
