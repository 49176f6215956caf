// Stand-in of NGUI: a font that measures text and draws nothing.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// A narrow character is half the font size wide and a wide one (CJK, full-width forms) the whole size; a
/// line is the font size high.
/// </summary>
public class UIFont : MonoBehaviour
{
    public enum SymbolStyle
    {
        None,
        Uncolored,
        Colored,
    }

    [SerializeField] Material m_Mat;
    [SerializeField] int m_Size = 20;
    [SerializeField] int m_DynamicFontSize = 20;
    bool m_Dynamic = false;

    public Material material
    {
        get { return m_Mat; }
        set { m_Mat = value; }
    }

    /// <summary>
    /// The height of a line in pixels.
    /// </summary>
    public int size
    {
        get { return m_Dynamic ? m_DynamicFontSize : m_Size; }
    }

    public int dynamicFontSize
    {
        get { return m_DynamicFontSize; }
        set { m_DynamicFontSize = value; }
    }

    /// <summary>
    /// Makes this a dynamic font whose glyphs are rendered at run time into the material's texture.
    /// </summary>
    public void CreateDynamicFont(Material mat)
    {
        m_Mat = mat;
        m_Dynamic = true;
    }

    /// <summary>
    /// Drops the glyphs the dynamic fonts have rendered into their textures.
    /// </summary>
    public static void ClearDynamicFontImmediate()
    {
        // Nothing is rendered here, so there are no glyphs to drop.
    }

    internal static bool IsWide(char c)
    {
        return c >= '\u2E80' && !(c >= '\uFF61' && c <= '\uFFDC');
    }

    internal static float GlyphWidth(char c)
    {
        return IsWide(c) ? 1f : 0.5f;
    }

    /// <summary>
    /// The length of an encoding symbol ([rrggbb] or [-]) that starts at the index, 0 when there is none.
    /// </summary>
    internal static int SymbolLength(string text, int index)
    {
        if (text[index] != '[')
        {
            return 0;
        }
        if (index + 2 < text.Length && text[index + 1] == '-' && text[index + 2] == ']')
        {
            return 3;
        }
        if (index + 7 < text.Length && text[index + 7] == ']')
        {
            for (int i = index + 1; i < index + 7; i++)
            {
                if (!System.Uri.IsHexDigit(text[i]))
                {
                    return 0;
                }
            }
            return 8;
        }
        return 0;
    }

    /// <summary>
    /// The size of the printed text relative to the font size (multiply by the label's scale for pixels).
    /// </summary>
    public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
    {
        if (string.IsNullOrEmpty(text))
        {
            return Vector2.zero;
        }
        float maxX = 0f;
        float x = 0f;
        int lines = 1;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (c == '\n')
            {
                maxX = Mathf.Max(maxX, x);
                x = 0f;
                lines++;
                continue;
            }
            if (c < ' ')
            {
                continue;
            }
            if (encoding)
            {
                int len = SymbolLength(text, i);
                if (len > 0)
                {
                    i += len - 1;
                    continue;
                }
            }
            x += GlyphWidth(c);
        }
        return new Vector2(Mathf.Max(maxX, x), lines);
    }

    /// <summary>
    /// Breaks the text into lines no wider than maxWidth (relative to the font size), at a space where one
    /// is on the line; at most maxLineCount lines when it is above 0.
    /// </summary>
    public string WrapText(string text, float maxWidth, int maxLineCount, bool encoding, SymbolStyle symbolStyle)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        List<string> lines = new List<string>();
        StringBuilder line = new StringBuilder();
        float x = 0f;
        int lastSpace = -1;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (c == '\n')
            {
                lines.Add(line.ToString());
                line.Length = 0;
                x = 0f;
                lastSpace = -1;
                continue;
            }
            if (encoding)
            {
                int len = SymbolLength(text, i);
                if (len > 0)
                {
                    line.Append(text, i, len);
                    i += len - 1;
                    continue;
                }
            }
            float w = GlyphWidth(c);
            if (x + w > maxWidth && line.Length > 0)
            {
                if (c == ' ')
                {
                    lines.Add(line.ToString());
                    line.Length = 0;
                    x = 0f;
                    lastSpace = -1;
                    continue;
                }
                if (lastSpace > 0)
                {
                    string rest = line.ToString(lastSpace + 1, line.Length - lastSpace - 1);
                    lines.Add(line.ToString(0, lastSpace));
                    line.Length = 0;
                    line.Append(rest);
                    x = CalculatePrintedSize(rest, encoding, symbolStyle).x;
                }
                else
                {
                    lines.Add(line.ToString());
                    line.Length = 0;
                    x = 0f;
                }
                lastSpace = -1;
            }
            if (c == ' ')
            {
                lastSpace = line.Length;
            }
            line.Append(c);
            x += w;
        }
        lines.Add(line.ToString());
        if (maxLineCount > 0 && lines.Count > maxLineCount)
        {
            lines.RemoveRange(maxLineCount, lines.Count - maxLineCount);
        }
        return string.Join("\n", lines);
    }
}
