using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// Reader of a static data table: UTF-8 text, one row per line, fields separated by tabs, the
/// first line naming the columns. Empty lines and lines starting with '#' are skipped. A field is
/// read by its column name; a column the table lacks reads as empty (0 for numbers). In text
/// fields "\n" stands for a line break.
/// </summary>
public class XQFileStream : IDisposable
{
    private readonly StreamReader m_Reader;
    private readonly Dictionary<string, int> m_Columns = new Dictionary<string, int>();
    private string[] m_Fields = null;
    private int m_nRowNumber = 0;

    public XQFileStream(Stream stream)
    {
        m_Reader = new StreamReader(stream, Encoding.UTF8);
        string header = NextLine();
        if (header != null)
        {
            string[] names = header.Split('\t');
            for (int i = 0; i < names.Length; ++i)
            {
                string name = names[i].Trim();
                if (name.Length > 0 && !m_Columns.ContainsKey(name))
                {
                    m_Columns.Add(name, i);
                }
            }
        }
    }

    /// <summary>
    /// The row read last, counted from 1 (the header is not counted).
    /// </summary>
    public int RowNumber
    {
        get { return m_nRowNumber; }
    }

    public bool HasColumn(string column)
    {
        return m_Columns.ContainsKey(column);
    }

    /// <summary>
    /// Moves to the next row; false at the end of the table.
    /// </summary>
    public bool ReadRow()
    {
        string line = NextLine();
        if (line == null)
        {
            m_Fields = null;
            return false;
        }
        m_Fields = line.Split('\t');
        ++m_nRowNumber;
        return true;
    }

    public string ReadString(string column)
    {
        int index;
        if (m_Fields == null || !m_Columns.TryGetValue(column, out index) || index >= m_Fields.Length)
        {
            return string.Empty;
        }
        return m_Fields[index].Replace("\\n", "\n");
    }

    public int ReadInt(string column)
    {
        int value;
        int.TryParse(ReadString(column).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        return value;
    }

    public uint ReadUInt(string column)
    {
        uint value;
        uint.TryParse(ReadString(column).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        return value;
    }

    public ushort ReadUShort(string column)
    {
        ushort value;
        ushort.TryParse(ReadString(column).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        return value;
    }

    public byte ReadByte(string column)
    {
        byte value;
        byte.TryParse(ReadString(column).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        return value;
    }

    public float ReadFloat(string column)
    {
        float value;
        float.TryParse(ReadString(column).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        return value;
    }

    /// <summary>
    /// "1" and "true" are true.
    /// </summary>
    public bool ReadBool(string column)
    {
        string s = ReadString(column).Trim();
        return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// A field holding a list separated by '|', e.g. "3|7|12".
    /// </summary>
    public List<uint> ReadUIntList(string column)
    {
        List<uint> list = new List<uint>();
        foreach (string part in ReadString(column).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
        {
            uint value;
            if (uint.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                list.Add(value);
            }
        }
        return list;
    }

    public void Dispose()
    {
        m_Reader.Dispose();
    }

    private string NextLine()
    {
        string line;
        while ((line = m_Reader.ReadLine()) != null)
        {
            line = line.TrimEnd('\r');
            if (line.Trim().Length > 0 && !line.StartsWith("#"))
            {
                return line;
            }
        }
        return null;
    }
}
