// Stand-in of NGUI: a slider; its value scales the foreground and is sent to eventReceiver and onValueChange.
using UnityEngine;

/// <summary>
/// This stub has no press, drag or key handlers, so only code sets the value; NGUI's slider also
/// follows the pointer and the arrow keys.
/// </summary>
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

    [SerializeField] float m_RawValue = 1f;
    float m_StepValue = 1f;
    bool m_InitDone = false;
    Vector3 m_Size = Vector3.one;

    public float sliderValue
    {
        get { return m_StepValue; }
        set { Set(value, false); }
    }

    float stepValue
    {
        get
        {
            if (numberOfSteps > 1)
            {
                float steps = numberOfSteps - 1;
                return (float)System.Math.Round(m_RawValue * steps) / steps;
            }
            return m_RawValue;
        }
    }

    void Init()
    {
        m_InitDone = true;
        if (foreground != null)
        {
            m_Size = foreground.localScale;
        }
    }

    void Awake()
    {
        Init();
    }

    void Start()
    {
        Set(m_RawValue, true);
    }

    void Set(float input, bool force)
    {
        if (!m_InitDone)
        {
            Init();
        }
        float val = Mathf.Clamp01(input);
        if (val < 0.001f)
        {
            val = 0f;
        }
        float prevStep = m_StepValue;
        m_RawValue = val;
        m_StepValue = stepValue;
        bool changed = prevStep != m_StepValue;
        if (!force && !changed)
        {
            return;
        }
        if (foreground != null)
        {
            Vector3 scale = m_Size;
            if (direction == Direction.Horizontal)
            {
                scale.x *= m_StepValue;
            }
            else
            {
                scale.y *= m_StepValue;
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
                eventReceiver.SendMessage(functionName, m_StepValue, SendMessageOptions.DontRequireReceiver);
            }
            if (onValueChange != null)
            {
                onValueChange(m_StepValue);
            }
            current = null;
        }
    }
}
