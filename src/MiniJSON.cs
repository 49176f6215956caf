using System.Collections;
using System.Globalization;
using System.Text;

/// <summary>
/// Writes JSON text from Hashtables (objects), ArrayLists and arrays, strings, numbers and bools.
/// </summary>
public static class MiniJSON
{
    public static string jsonEncode(object json)
    {
        StringBuilder builder = new StringBuilder();
        SerializeValue(json, builder);
        return builder.ToString();
    }

    private static void SerializeValue(object value, StringBuilder builder)
    {
        if (value == null)
        {
            builder.Append("null");
        }
        else if (value is string)
        {
            SerializeString((string)value, builder);
        }
        else if (value is bool)
        {
            builder.Append((bool)value ? "true" : "false");
        }
        else if (value is char)
        {
            SerializeString(value.ToString(), builder);
        }
        else if (value is IDictionary)
        {
            IDictionary dict = (IDictionary)value;
            builder.Append('{');
            bool first = true;
            foreach (DictionaryEntry entry in dict)
            {
                if (!first)
                {
                    builder.Append(',');
                }
                SerializeString(entry.Key.ToString(), builder);
                builder.Append(':');
                SerializeValue(entry.Value, builder);
                first = false;
            }
            builder.Append('}');
        }
        else if (value is IEnumerable)
        {
            builder.Append('[');
            bool first = true;
            foreach (object item in (IEnumerable)value)
            {
                if (!first)
                {
                    builder.Append(',');
                }
                SerializeValue(item, builder);
                first = false;
            }
            builder.Append(']');
        }
        else if (value is float || value is double || value is decimal)
        {
            builder.Append(System.Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
        }
        else if (value is System.IConvertible)
        {
            builder.Append(System.Convert.ToString(value, CultureInfo.InvariantCulture));
        }
        else
        {
            SerializeString(value.ToString(), builder);
        }
    }

    private static void SerializeString(string str, StringBuilder builder)
    {
        builder.Append('"');
        foreach (char c in str)
        {
            switch (c)
            {
                case '"': builder.Append("\\\""); break;
                case '\\': builder.Append("\\\\"); break;
                case '\b': builder.Append("\\b"); break;
                case '\f': builder.Append("\\f"); break;
                case '\n': builder.Append("\\n"); break;
                case '\r': builder.Append("\\r"); break;
                case '\t': builder.Append("\\t"); break;
                default:
                    if (c < ' ')
                    {
                        builder.Append("\\u");
                        builder.Append(((int)c).ToString("x4"));
                    }
                    else
                    {
                        builder.Append(c);
                    }
                    break;
            }
        }
        builder.Append('"');
    }
}
