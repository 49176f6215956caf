// Stand-in of NGUI: a checkbox or radio button.
using UnityEngine;

/// <summary>
/// Its state shows in the checkmark's alpha and is sent to eventReceiver (functionName) and onStateChange
/// when it changes.
/// </summary>
public class UICheckbox : MonoBehaviour
{
    public delegate void OnStateChange(bool state);

    /// <summary>
    /// The checkbox whose change is being sent, null otherwise.
    /// </summary>
    public static UICheckbox current;

    public UISprite checkSprite;
    public bool instantTween = false;
    public bool startsChecked = true;

    /// <summary>
    /// Checkboxes under the same root form a radio group: checking one unchecks the others.
    /// </summary>
    public Transform radioButtonRoot;

    /// <summary>
    /// Lets a radio button be unchecked so that none of the group is checked.
    /// </summary>
    public bool optionCanBeNone = false;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    public OnStateChange onStateChange;

    bool m_Checked = true;
    bool m_Started = false;

    public bool isChecked
    {
        get { return m_Checked; }
        set
        {
            if (radioButtonRoot == null || value || optionCanBeNone || !m_Started)
            {
                Set(value);
            }
        }
    }

    void Awake()
    {
        if (checkSprite != null)
        {
            checkSprite.alpha = startsChecked ? 1f : 0f;
        }
    }

    void Start()
    {
        if (eventReceiver == null)
        {
            eventReceiver = gameObject;
        }
        m_Checked = !startsChecked;
        m_Started = true;
        Set(startsChecked);
    }

    void OnClick()
    {
        if (enabled)
        {
            isChecked = !isChecked;
        }
    }

    void Set(bool state)
    {
        if (!m_Started)
        {
            m_Checked = state;
            startsChecked = state;
            if (checkSprite != null)
            {
                checkSprite.alpha = state ? 1f : 0f;
            }
            return;
        }
        if (m_Checked == state)
        {
            return;
        }
        if (radioButtonRoot != null && state)
        {
            foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
            {
                if (cb != this && cb.radioButtonRoot == radioButtonRoot)
                {
                    cb.Set(false);
                }
            }
        }
        m_Checked = state;
        if (checkSprite != null)
        {
            if (instantTween)
            {
                checkSprite.alpha = m_Checked ? 1f : 0f;
            }
            else
            {
                TweenAlpha.Begin(checkSprite.gameObject, 0.15f, m_Checked ? 1f : 0f);
            }
        }
        current = this;
        if (onStateChange != null)
        {
            onStateChange(m_Checked);
        }
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
        {
            eventReceiver.SendMessage(functionName, m_Checked, SendMessageOptions.DontRequireReceiver);
        }
        current = null;
    }
}
