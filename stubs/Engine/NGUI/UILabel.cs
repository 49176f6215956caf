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

    [SerializeField] UIFont m_Font;
    [SerializeField] string m_Text = "";
    [SerializeField] int m_MaxLineWidth = 0;
    [SerializeField] bool m_Encoding = true;
    [SerializeField] int m_MaxLineCount = 0;
    [SerializeField] bool m_Password = false;
    [SerializeField] bool m_ShowLastChar = false;
    [SerializeField] Effect m_EffectStyle = Effect.None;
    [SerializeField] Color m_EffectColor = Color.black;
    [SerializeField] UIFont.SymbolStyle m_Symbols = UIFont.SymbolStyle.Uncolored;

    public UIFont font
    {
        get { return m_Font; }
        set { m_Font = value; }
    }

    /// <summary>
    /// The text; null is kept as an empty string.
    /// </summary>
    public string text
    {
        get { return m_Text; }
        set { m_Text = value ?? ""; }
    }

    public bool supportEncoding
    {
        get { return m_Encoding; }
        set { m_Encoding = value; }
    }

    public UIFont.SymbolStyle symbolStyle
    {
        get { return m_Symbols; }
        set { m_Symbols = value; }
    }

    /// <summary>
    /// The width in pixels at which the text wraps; 0 for no wrapping.
    /// </summary>
    public int lineWidth
    {
        get { return m_MaxLineWidth; }
        set { m_MaxLineWidth = value; }
    }

    public bool multiLine
    {
        get { return m_MaxLineCount != 1; }
        set { m_MaxLineCount = value ? 0 : 1; }
    }

    public int maxLineCount
    {
        get { return m_MaxLineCount; }
        set { m_MaxLineCount = value; }
    }

    public bool password
    {
        get { return m_Password; }
        set { m_Password = value; }
    }

    public bool showLastPasswordChar
    {
        get { return m_ShowLastChar; }
        set { m_ShowLastChar = value; }
    }

    public Effect effectStyle
    {
        get { return m_EffectStyle; }
        set { m_EffectStyle = value; }
    }

    public Color effectColor
    {
        get { return m_EffectColor; }
        set { m_EffectColor = value; }
    }

    public override Material material
    {
        get { return m_Font != null ? m_Font.material : null; }
    }

    /// <summary>
    /// The text as printed: "\n" escapes turned into line breaks, wrapped at lineWidth, hidden when a password.
    /// </summary>
    public string processedText
    {
        // This stub works the printed text out again on every read, whereas NGUI keeps the
        // processed text and rebuilds it only after the text, settings or scale change.
        get
        {
            string processed = m_Text.Replace("\\n", "\n");
            if (m_Font == null)
            {
                return processed;
            }
            if (m_Password)
            {
                processed = m_Font.WrapText(processed, 100000f, 1, false, UIFont.SymbolStyle.None);
                if (m_ShowLastChar && processed.Length > 0)
                {
                    return new string('*', processed.Length - 1) + processed[processed.Length - 1];
                }
                return new string('*', processed.Length);
            }
            float scale = cachedTransform.localScale.x;
            if (m_MaxLineWidth > 0)
            {
                return m_Font.WrapText(processed, m_MaxLineWidth / (scale != 0f ? scale : 1f), m_MaxLineCount, m_Encoding, m_Symbols);
            }
            if (m_MaxLineCount > 0)
            {
                return m_Font.WrapText(processed, 100000f, m_MaxLineCount, m_Encoding, m_Symbols);
            }
            return processed;
        }
    }

    public override Vector2 relativeSize
    {
        get
        {
            if (m_Font == null)
            {
                return Vector2.one;
            }
            string processed = processedText;
            Vector2 size = !string.IsNullOrEmpty(processed) ? m_Font.CalculatePrintedSize(processed, m_Encoding, m_Symbols) : Vector2.one;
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
        if (m_Font == null)
        {
            base.MakePixelPerfect();
            return;
        }
        Vector3 scale = new Vector3(m_Font.size, m_Font.size, 1f);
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
