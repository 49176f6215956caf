// Stand-in of NGUI: a text widget. It keeps its text and style and works out its printed size; it draws nothing.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8,
    }

    [SerializeField] UIFont mFont;
    [SerializeField] string mText = "";
    [SerializeField] int mMaxLineWidth = 0;
    [SerializeField] bool mEncoding = true;
    [SerializeField] int mMaxLineCount = 0;
    [SerializeField] bool mPassword = false;
    [SerializeField] bool mShowLastChar = false;
    [SerializeField] Effect mEffectStyle = Effect.None;
    [SerializeField] Color mEffectColor = Color.black;
    [SerializeField] UIFont.SymbolStyle mSymbols = UIFont.SymbolStyle.Uncolored;

    public UIFont font
    {
        get { return mFont; }
        set { mFont = value; }
    }

    /// <summary>
    /// The text; null is kept as an empty string.
    /// </summary>
    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public bool supportEncoding
    {
        get { return mEncoding; }
        set { mEncoding = value; }
    }

    public UIFont.SymbolStyle symbolStyle
    {
        get { return mSymbols; }
        set { mSymbols = value; }
    }

    /// <summary>
    /// The width in pixels at which the text wraps; 0 for no wrapping.
    /// </summary>
    public int lineWidth
    {
        get { return mMaxLineWidth; }
        set { mMaxLineWidth = value; }
    }

    public bool multiLine
    {
        get { return mMaxLineCount != 1; }
        set { mMaxLineCount = value ? 0 : 1; }
    }

    public int maxLineCount
    {
        get { return mMaxLineCount; }
        set { mMaxLineCount = value; }
    }

    public bool password
    {
        get { return mPassword; }
        set { mPassword = value; }
    }

    public bool showLastPasswordChar
    {
        get { return mShowLastChar; }
        set { mShowLastChar = value; }
    }

    public Effect effectStyle
    {
        get { return mEffectStyle; }
        set { mEffectStyle = value; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }

    public override Material material
    {
        get { return mFont != null ? mFont.material : null; }
    }

    /// <summary>
    /// The text as printed: "\n" escapes turned into line breaks, wrapped at lineWidth, hidden when a password.
    /// </summary>
    public string processedText
    {
        get
        {
            string processed = mText.Replace("\\n", "\n");
            if (mFont == null)
            {
                return processed;
            }
            if (mPassword)
            {
                processed = mFont.WrapText(processed, 100000f, 1, false, UIFont.SymbolStyle.None);
                if (mShowLastChar && processed.Length > 0)
                {
                    return new string('*', processed.Length - 1) + processed[processed.Length - 1];
                }
                return new string('*', processed.Length);
            }
            float scale = cachedTransform.localScale.x;
            if (mMaxLineWidth > 0)
            {
                return mFont.WrapText(processed, mMaxLineWidth / (scale != 0f ? scale : 1f), mMaxLineCount, mEncoding, mSymbols);
            }
            if (mMaxLineCount > 0)
            {
                return mFont.WrapText(processed, 100000f, mMaxLineCount, mEncoding, mSymbols);
            }
            return processed;
        }
    }

    public override Vector2 relativeSize
    {
        get
        {
            if (mFont == null)
            {
                return Vector2.one;
            }
            string processed = processedText;
            Vector2 size = !string.IsNullOrEmpty(processed) ? mFont.CalculatePrintedSize(processed, mEncoding, mSymbols) : Vector2.one;
            float scale = cachedTransform.localScale.x;
            size.x = Mathf.Max(size.x, scale > 1f ? lineWidth / scale : 1f);
            size.y = Mathf.Max(size.y, 1f);
            return size;
        }
    }

    /// <summary>
    /// Scales the label to the font size and puts it on whole pixels.
    /// </summary>
    public override void MakePixelPerfect()
    {
        if (mFont == null)
        {
            base.MakePixelPerfect();
            return;
        }
        Vector3 scale = new Vector3(mFont.size, mFont.size, 1f);
        Vector2 actual = relativeSize * scale.x;
        int x = Mathf.RoundToInt(actual.x);
        int y = Mathf.RoundToInt(actual.y);
        Vector3 pos = cachedTransform.localPosition;
        pos.x = Mathf.RoundToInt(pos.x);
        pos.y = Mathf.RoundToInt(pos.y);
        pos.z = Mathf.RoundToInt(pos.z);
        if (x % 2 == 1 && (pivot == Pivot.Top || pivot == Pivot.Center || pivot == Pivot.Bottom))
        {
            pos.x += 0.5f;
        }
        if (y % 2 == 1 && (pivot == Pivot.Left || pivot == Pivot.Center || pivot == Pivot.Right))
        {
            pos.y += 0.5f;
        }
        cachedTransform.localPosition = pos;
        cachedTransform.localScale = scale;
    }
}
