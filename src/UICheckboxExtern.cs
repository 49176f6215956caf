using UnityEngine;

/// <summary>
/// The game's checkbox (tabs, radio lists): like NGUI's UICheckbox, but its check shows on several
/// sprites at once, and it can be set with the check appearing at once (CheckedInstantly) or fading
/// in (CheckedGradually). A change is sent to eventReceiver's functionName with the new state;
/// boxes with the same radioButtonRoot form a radio group, checking one unchecks the others.
/// </summary>
public class UICheckboxExtern : MonoBehaviour
{
    public UISprite[] checkSprite;
    public bool startsChecked = true;
    public Transform radioButtonRoot;

    /// <summary>
    /// Lets a radio button be unchecked so that none of the group is checked.
    /// </summary>
    public bool optionCanBeNone = false;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";

    private bool m_bChecked = true;
    private bool m_bStarted = false;

    public bool isChecked
    {
        get { return m_bChecked; }
        set { SetChecked(value, false); }
    }

    /// <summary>
    /// Sets the state with the check shown or hidden at once.
    /// </summary>
    public bool CheckedInstantly
    {
        set { SetChecked(value, true); }
    }

    /// <summary>
    /// Sets the state with the check fading in or out.
    /// </summary>
    public bool CheckedGradually
    {
        set { SetChecked(value, false); }
    }

    private void Awake()
    {
        ShowCheck(startsChecked, true);
    }

    private void Start()
    {
        if (eventReceiver == null)
        {
            eventReceiver = gameObject;
        }
        m_bChecked = !startsChecked;
        m_bStarted = true;
        Set(startsChecked, true);
    }

    private void OnClick()
    {
        if (enabled)
        {
            isChecked = !isChecked;
        }
    }

    private void SetChecked(bool state, bool instant)
    {
        if (radioButtonRoot == null || state || optionCanBeNone || !m_bStarted)
        {
            Set(state, instant);
        }
    }

    private void Set(bool state, bool instant)
    {
        if (!m_bStarted)
        {
            // before Start the state is only remembered; Start applies and sends it
            m_bChecked = state;
            startsChecked = state;
            ShowCheck(state, true);
            return;
        }
        if (m_bChecked == state)
        {
            return;
        }
        if (radioButtonRoot != null && state)
        {
            UICheckboxExtern[] group = radioButtonRoot.GetComponentsInChildren<UICheckboxExtern>(true);
            for (int i = 0; i < group.Length; ++i)
            {
                if (group[i] != this && group[i].radioButtonRoot == radioButtonRoot)
                {
                    group[i].Set(false, instant);
                }
            }
        }
        m_bChecked = state;
        ShowCheck(state, instant);
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
        {
            eventReceiver.SendMessage(functionName, m_bChecked, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Fades the check sprites to the alpha without changing the state (sent by message, as the luck
    /// draw's wheel lights its cells).
    /// </summary>
    private void TweenCheckSprite(float alpha)
    {
        for (int i = 0; checkSprite != null && i < checkSprite.Length; ++i)
        {
            if (checkSprite[i] != null)
            {
                TweenAlpha.Begin(checkSprite[i].gameObject, 0.15f, alpha);
            }
        }
    }

    /// <summary>
    /// SendMessage("TweenCheckSprite", 0f) takes SendMessage's options overload (a constant 0 converts to the
    /// enum), so the fade to 0 arrives with no value.
    /// </summary>
    private void TweenCheckSprite()
    {
        TweenCheckSprite(0f);
    }

    private void ShowCheck(bool state, bool instant)
    {
        if (checkSprite == null)
        {
            return;
        }
        for (int i = 0; i < checkSprite.Length; ++i)
        {
            if (checkSprite[i] == null)
            {
                continue;
            }
            if (instant)
            {
                checkSprite[i].alpha = state ? 1f : 0f;
            }
            else
            {
                TweenAlpha.Begin(checkSprite[i].gameObject, 0.15f, state ? 1f : 0f);
            }
        }
    }
}
