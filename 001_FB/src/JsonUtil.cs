/*
 * Reads values from a LitJson token stream. The Is* checks test the current token without moving
 * the reader. Each GetValue* call advances one token and turns the value into a string, then into
 * a number, with 0 for JSON null or an empty string.
 */
using System;
using LitJson;

/// <summary>
/// LitJson.JsonReader 逐个token解析的辅助函数。GetValue* 读出属性名之后的值（服务器数值多为字符串）
/// </summary>
public static class JsonUtil
{
    public static bool IsPropertyToken(JsonReader reader)
    {
        return reader.Token == JsonToken.PropertyName;
    }

    public static bool IsPropertyName(JsonReader reader, string name)
    {
        return reader.Token == JsonToken.PropertyName && name == (string)reader.Value;
    }

    public static bool IsObjectStartToken(JsonReader reader)
    {
        return reader.Token == JsonToken.ObjectStart;
    }

    public static bool IsObjectEndToken(JsonReader reader)
    {
        return reader.Token == JsonToken.ObjectEnd;
    }

    public static bool IsArrayEndToken(JsonReader reader)
    {
        return reader.Token == JsonToken.ArrayEnd;
    }

    public static string GetValue(JsonReader reader)
    {
        // Advances one token, so the reader must sit on the property name. Afterward it sits on
        // the value.
        reader.Read();
        // JSON null gives the empty string. The invariant culture keeps 1.5 from becoming "1,5".
        return reader.Value == null ? string.Empty : Convert.ToString(reader.Value, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static int GetValueInt(JsonReader reader)
    {
        string v = GetValue(reader);
        // Goes through double, so "3.7" or 3.7 yields 3 (truncated toward zero).
        return v.Length == 0 ? 0 : (int)Convert.ToDouble(v, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static long GetValueLong(JsonReader reader)
    {
        string v = GetValue(reader);
        // long.Parse uses the current culture, and a value with a decimal point such as "3.0"
        // throws FormatException.
        return v.Length == 0 ? 0 : long.Parse(v);
    }

    public static float GetValueFloat(JsonReader reader)
    {
        string v = GetValue(reader);
        // The invariant culture reads "2.5" as 2.5 whatever the device locale.
        return v.Length == 0 ? 0 : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
    }
}
