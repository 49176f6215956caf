// Stand-in of NGUI: a slider; its value scales the foreground and is sent to eventReceiver and onValueChange.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public enum Direction
    {
        Horizontal,
        Vertical,
    }

    public delegate void OnValueChange(float val);

    public static UISlider current;

    public Transform foreground;
    public Direction direction = Direction.Horizontal;
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    public OnValueChange onValueChange;

    /// <summary>
    /// Above 1, the value snaps to that many evenly spaced steps.
    /// </summary>
    public int numberOfSteps = 0;

    [SerializeField] float rawValue = 1f;
    float mStepValue = 1f;
    bool mInitDone = false;
    Vector3 mSize = Vector3.one;

    public float sliderValue
    {
        get { return mStepValue; }
        set { Set(value, false); }
    }

    float stepValue
    {
        get
        {
            if (numberOfSteps > 1)
            {
                float steps = numberOfSteps - 1;
                return (float)System.Math.Round(rawValue * steps) / steps;
            }
            return rawValue;
        }
    }

    void Init()
    {
        mInitDone = true;
        if (foreground != null)
        {
            mSize = foreground.localScale;
        }
    }

    void Awake()
    {
        Init();
    }

    void Start()
    {
        Set(rawValue, true);
    }

    void Set(float input, bool force)
    {
        if (!mInitDone)
        {
            Init();
        }
        float val = Mathf.Clamp01(input);
        if (val < 0.001f)
        {
            val = 0f;
        }
        float prevStep = mStepValue;
        rawValue = val;
        mStepValue = stepValue;
        bool changed = prevStep != mStepValue;
        if (!force && !changed)
        {
            return;
        }
        if (foreground != null)
        {
            Vector3 scale = mSize;
            if (direction == Direction.Horizontal)
            {
                scale.x *= mStepValue;
            }
            else
            {
                scale.y *= mStepValue;
            }
            foreground.localScale = scale;
            UIWidget widget = foreground.GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.enabled = val > 0.001f;
            }
        }
        if (changed)
        {
            current = this;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            {
                eventReceiver.SendMessage(functionName, mStepValue, SendMessageOptions.DontRequireReceiver);
            }
            if (onValueChange != null)
            {
                onValueChange(mStepValue);
            }
            current = null;
        }
    }
}
