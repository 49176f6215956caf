// Stand-in of NGUI: a text input field. Typed text (OnInput while it has the focus) goes into the text and
// its label; Enter submits it to onSubmit and to eventReceiver's functionName, as NGUI does.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public delegate char Validator(string currentText, char nextChar);

    public delegate void OnSubmit(string inputString);

    /// <summary>
    /// The input being submitted, null otherwise.
    /// </summary>
    public static UIInput current;

    public UILabel label;

    /// <summary>
    /// The most characters the text may hold; 0 for no limit.
    /// </summary>
    public int maxChars = 0;
    public string caratChar = "|";
    public Validator validator;
    public bool isPassword = false;
    public bool useLabelTextAtStart = false;
    public Color activeColor = Color.white;
    public GameObject eventReceiver;
    public string functionName = "OnSubmit";
    public OnSubmit onSubmit;

    string mText = "";
    string mDefaultText = "";
    Color mDefaultColor = Color.white;
    UIWidget.Pivot mPivot = UIWidget.Pivot.Left;
    float mPosition = 0f;
    bool mDoInit = true;

    public string text
    {
        get
        {
            if (mDoInit)
            {
                Init();
            }
            return mText;
        }
        set
        {
            if (mDoInit)
            {
                Init();
            }
            mText = value ?? "";
            if (label != null)
            {
                string shown = string.IsNullOrEmpty(mText) ? mDefaultText : mText;
                label.supportEncoding = false;
                label.text = selected ? shown + caratChar : shown;
                label.showLastPasswordChar = selected;
                label.color = (selected || shown != mDefaultText) ? activeColor : mDefaultColor;
            }
        }
    }

    /// <summary>
    /// Whether the input has the focus (is UICamera's selected object).
    /// </summary>
    public bool selected
    {
        get { return UICamera.selectedObject == gameObject; }
        set
        {
            if (!value && UICamera.selectedObject == gameObject)
            {
                UICamera.selectedObject = null;
            }
            else if (value)
            {
                UICamera.selectedObject = gameObject;
            }
        }
    }

    /// <summary>
    /// The label's text while the input is empty and not selected.
    /// </summary>
    public string defaultText
    {
        get { return mDefaultText; }
        set
        {
            if (mDoInit)
            {
                Init();
            }
            if (label != null && label.text == mDefaultText)
            {
                label.text = value;
            }
            mDefaultText = value;
        }
    }

    /// <summary>
    /// The length of the text with a wide character (Chinese) counting as two.
    /// </summary>
    public int curCharCount
    {
        get
        {
            int count = 0;
            foreach (char c in text)
            {
                count += UIFont.IsWide(c) ? 2 : 1;
            }
            return count;
        }
    }

    void Init()
    {
        if (!mDoInit)
        {
            return;
        }
        mDoInit = false;
        if (label == null)
        {
            label = GetComponentInChildren<UILabel>();
        }
        if (label != null)
        {
            if (useLabelTextAtStart)
            {
                mText = label.text;
            }
            mDefaultText = label.text;
            mDefaultColor = label.color;
            label.supportEncoding = false;
            label.password = isPassword;
            mPivot = label.pivot;
            mPosition = label.cachedTransform.localPosition.x;
        }
        else
        {
            enabled = false;
        }
    }

    void OnSelect(bool isSelected)
    {
        if (mDoInit)
        {
            Init();
        }
        if (label == null || !enabled || !gameObject.activeInHierarchy)
        {
            return;
        }
        if (isSelected)
        {
            mText = (!useLabelTextAtStart && label.text == mDefaultText) ? "" : label.text;
            label.color = activeColor;
            if (isPassword)
            {
                label.password = true;
            }
            UpdateLabel();
        }
        else
        {
            if (string.IsNullOrEmpty(mText))
            {
                label.text = mDefaultText;
                label.color = mDefaultColor;
                if (isPassword)
                {
                    label.password = false;
                }
            }
            else
            {
                label.text = mText;
            }
            label.showLastPasswordChar = false;
            RestoreLabel();
        }
    }

    void OnInput(string input)
    {
        if (mDoInit)
        {
            Init();
        }
        if (selected && enabled && gameObject.activeInHierarchy)
        {
            Append(input);
        }
    }

    /// <summary>
    /// Adds typed characters: backspace removes the last one, Enter submits, others pass the validator and maxChars.
    /// </summary>
    void Append(string input)
    {
        for (int i = 0; i < input.Length; i++)
        {
            char c = input[i];
            if (c == '\b')
            {
                if (mText.Length > 0)
                {
                    mText = mText.Substring(0, mText.Length - 1);
                    SendMessage("OnInputChanged", this, SendMessageOptions.DontRequireReceiver);
                }
            }
            else if (c == '\r' || c == '\n')
            {
                Submit();
                return;
            }
            else if (c >= ' ')
            {
                if (validator != null)
                {
                    c = validator(mText, c);
                }
                if (c == 0)
                {
                    continue;
                }
                if (maxChars > 0 && mText.Length >= maxChars)
                {
                    continue;
                }
                mText += c;
                SendMessage("OnInputChanged", this, SendMessageOptions.DontRequireReceiver);
            }
        }
        UpdateLabel();
    }

    void Submit()
    {
        current = this;
        if (onSubmit != null)
        {
            onSubmit(mText);
        }
        if (eventReceiver == null)
        {
            eventReceiver = gameObject;
        }
        eventReceiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
        current = null;
        selected = false;
    }

    void UpdateLabel()
    {
        if (maxChars > 0 && mText.Length > maxChars)
        {
            mText = mText.Substring(0, maxChars);
        }
        if (label == null)
        {
            return;
        }
        string processed;
        if (isPassword && selected)
        {
            processed = new string('*', mText.Length) + caratChar;
        }
        else
        {
            processed = selected ? mText + caratChar : mText;
        }
        label.supportEncoding = false;
        label.text = processed;
        label.showLastPasswordChar = selected;
    }

    void RestoreLabel()
    {
        if (label != null)
        {
            label.pivot = mPivot;
            Vector3 pos = label.cachedTransform.localPosition;
            pos.x = mPosition;
            label.cachedTransform.localPosition = pos;
        }
    }

    /// <summary>
    /// Sets the label's resting x position (local) and puts the label there.
    /// </summary>
    public void ResetLabelPosX(float x)
    {
        if (mDoInit)
        {
            Init();
        }
        mPosition = x;
        RestoreLabel();
    }
}
