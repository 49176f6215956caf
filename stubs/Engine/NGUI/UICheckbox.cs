// Stand-in of NGUI: a checkbox or radio button. Its state shows in the checkmark's alpha and is sent to
// eventReceiver (functionName) and onStateChange when it changes.
using UnityEngine;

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

    bool mChecked = true;
    bool mStarted = false;

    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            if (radioButtonRoot == null || value || optionCanBeNone || !mStarted)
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
        mChecked = !startsChecked;
        mStarted = true;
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
        if (!mStarted)
        {
            mChecked = state;
            startsChecked = state;
            if (checkSprite != null)
            {
                checkSprite.alpha = state ? 1f : 0f;
            }
            return;
        }
        if (mChecked == state)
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
        mChecked = state;
        if (checkSprite != null)
        {
            if (instantTween)
            {
                checkSprite.alpha = mChecked ? 1f : 0f;
            }
            else
            {
                TweenAlpha.Begin(checkSprite.gameObject, 0.15f, mChecked ? 1f : 0f);
            }
        }
        current = this;
        if (onStateChange != null)
        {
            onStateChange(mChecked);
        }
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
        {
            eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
        }
        current = null;
    }
}
