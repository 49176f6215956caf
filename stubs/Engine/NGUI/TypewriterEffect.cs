// Stand-in of NGUI: types the text of the label on its object out over time, a character (or a line) at a
// time, and removes itself once the whole text shows.
using UnityEngine;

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

    UILabel mLabel;
    string mText;
    int mOffset = 0;
    float mNextChar = 0f;

    void Update()
    {
        if (mLabel == null)
        {
            mLabel = GetComponent<UILabel>();
            mLabel.supportEncoding = false;
            mLabel.symbolStyle = UIFont.SymbolStyle.None;
            mText = mLabel.processedText;
            mLabel.text = "";
        }
        if (mOffset < mText.Length)
        {
            if (mNextChar <= Time.time)
            {
                charsPerSecond = Mathf.Max(1, charsPerSecond);
                int end = mOffset + 1;
                if (m_WriteType == WriteType.Line)
                {
                    int lineEnd = mText.IndexOf('\n', mOffset);
                    end = lineEnd < 0 ? mText.Length : lineEnd + 1;
                }
                float delay = (float)(end - mOffset) / charsPerSecond;
                char c = mText[end - 1];
                if (m_WriteType == WriteType.Char && (c == '.' || c == '\n' || c == '!' || c == '?'))
                {
                    delay *= 4f;
                }
                mNextChar = Time.time + delay;
                mOffset = end;
                mLabel.text = mText.Substring(0, mOffset);
            }
        }
        else
        {
            Destroy(this);
        }
    }
}
