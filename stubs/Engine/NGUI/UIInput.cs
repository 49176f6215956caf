// Stand-in of NGUI: a text input field.
using UnityEngine;

/// <summary>
/// Typed text (OnInput while it has the focus) goes into the text and its label; Enter submits it to
/// onSubmit and to eventReceiver's functionName, as NGUI does.
/// </summary>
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

    string m_Text = "";
    string m_DefaultText = "";
    Color m_DefaultColor = Color.white;
    UIWidget.Pivot m_Pivot = UIWidget.Pivot.Left;
    float m_Position = 0f;
    bool m_DoInit = true;

    public string text
    {
        get
        {
            if (m_DoInit)
            {
                Init();
            }
            return m_Text;
        }
        set
        {
            if (m_DoInit)
            {
                Init();
            }
            m_Text = value ?? "";
            if (label != null)
            {
                string shown = string.IsNullOrEmpty(m_Text) ? m_DefaultText : m_Text;
                label.supportEncoding = false;
                label.text = selected ? shown + caratChar : shown;
                label.showLastPasswordChar = selected;
                label.color = (selected || shown != m_DefaultText) ? activeColor : m_DefaultColor;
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
        get { return m_DefaultText; }
        set
        {
            if (m_DoInit)
            {
                Init();
            }
            if (label != null && label.text == m_DefaultText)
            {
                label.text = value;
            }
            m_DefaultText = value;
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
        if (!m_DoInit)
        {
            return;
        }
        m_DoInit = false;
        if (label == null)
        {
            label = GetComponentInChildren<UILabel>();
        }
        if (label != null)
        {
            if (useLabelTextAtStart)
            {
                m_Text = label.text;
            }
            m_DefaultText = label.text;
            m_DefaultColor = label.color;
            label.supportEncoding = false;
            label.password = isPassword;
            m_Pivot = label.pivot;
            m_Position = label.cachedTransform.localPosition.x;
        }
        else
        {
            enabled = false;
        }
    }

    void OnSelect(bool isSelected)
    {
        if (m_DoInit)
        {
            Init();
        }
        if (label == null || !enabled || !gameObject.activeInHierarchy)
        {
            return;
        }
        if (isSelected)
        {
            m_Text = (!useLabelTextAtStart && label.text == m_DefaultText) ? "" : label.text;
            label.color = activeColor;
            if (isPassword)
            {
                label.password = true;
            }
            UpdateLabel();
        }
        else
        {
            if (string.IsNullOrEmpty(m_Text))
            {
                label.text = m_DefaultText;
                label.color = m_DefaultColor;
                if (isPassword)
                {
                    label.password = false;
                }
            }
            else
            {
                label.text = m_Text;
            }
            label.showLastPasswordChar = false;
            RestoreLabel();
        }
    }

    void OnInput(string input)
    {
        if (m_DoInit)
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
                if (m_Text.Length > 0)
                {
                    m_Text = m_Text.Substring(0, m_Text.Length - 1);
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
                    c = validator(m_Text, c);
                }
                if (c == 0)
                {
                    continue;
                }
                if (maxChars > 0 && m_Text.Length >= maxChars)
                {
                    continue;
                }
                m_Text += c;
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
            onSubmit(m_Text);
        }
        if (eventReceiver == null)
        {
            eventReceiver = gameObject;
        }
        eventReceiver.SendMessage(functionName, m_Text, SendMessageOptions.DontRequireReceiver);
        current = null;
        selected = false;
    }

    /// <summary>
    /// This only adds the caret and masks a password. NGUI's version also moves the label's pivot
    /// and x to keep the caret in view when a single line is wider than lineWidth.
    /// </summary>
    void UpdateLabel()
    {
        if (maxChars > 0 && m_Text.Length > maxChars)
        {
            m_Text = m_Text.Substring(0, maxChars);
        }
        if (label == null)
        {
            return;
        }
        string processed;
        if (isPassword && selected)
        {
            processed = new string('*', m_Text.Length) + caratChar;
        }
        else
        {
            processed = selected ? m_Text + caratChar : m_Text;
        }
        label.supportEncoding = false;
        label.text = processed;
        label.showLastPasswordChar = selected;
    }

    void RestoreLabel()
    {
        if (label != null)
        {
            label.pivot = m_Pivot;
            Vector3 pos = label.cachedTransform.localPosition;
            pos.x = m_Position;
            label.cachedTransform.localPosition = pos;
        }
    }

    /// <summary>
    /// Sets the label's resting x position (local) and puts the label there.
    /// </summary>
    public void ResetLabelPosX(float x)
    {
        if (m_DoInit)
        {
            Init();
        }
        m_Position = x;
        RestoreLabel();
    }
}
