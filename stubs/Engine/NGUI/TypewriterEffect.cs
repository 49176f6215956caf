// Stand-in of NGUI: types a label's text out over time.
using UnityEngine;

/// <summary>
/// Types the text of the label on its object out a character (or a line) at a time, and removes itself
/// once the whole text shows.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
    public enum WriteType
    {
        Char,
        Line,
    }

    public int charsPerSecond = 40;

    /// <summary>
    /// Char shows one more character at each step; Line one more line, after as long as its characters take.
    /// </summary>
    public WriteType m_WriteType = WriteType.Char;

    UILabel m_Label;
    string m_Text;
    int m_Offset = 0;
    float m_NextChar = 0f;

    void Update()
    {
        if (m_Label == null)
        {
            m_Label = GetComponent<UILabel>();
            m_Label.supportEncoding = false;
            m_Label.symbolStyle = UIFont.SymbolStyle.None;
            m_Text = m_Label.processedText;
            m_Label.text = "";
        }
        if (m_Offset < m_Text.Length)
        {
            if (m_NextChar <= Time.time)
            {
                charsPerSecond = Mathf.Max(1, charsPerSecond);
                int end = m_Offset + 1;
                if (m_WriteType == WriteType.Line)
                {
                    int lineEnd = m_Text.IndexOf('\n', m_Offset);
                    end = lineEnd < 0 ? m_Text.Length : lineEnd + 1;
                }
                float delay = (float)(end - m_Offset) / charsPerSecond;
                char c = m_Text[end - 1];
                if (m_WriteType == WriteType.Char && (c == '.' || c == '\n' || c == '!' || c == '?'))
                {
                    delay *= 4f;
                }
                m_NextChar = Time.time + delay;
                m_Offset = end;
                m_Label.text = m_Text.Substring(0, m_Offset);
            }
        }
        else
        {
            Destroy(this);
        }
    }
}
