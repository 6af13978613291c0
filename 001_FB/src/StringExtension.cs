using System;
using System.Linq;

/// <summary>Parses table cells: a value, or a list such as "{1,2,3}", into enums or numbers.</summary>
public static class StringExtension
{
    public static T Convert<T>(string text)
    {
        text = text.Trim();
        if (typeof(T).IsEnum)
        {
            return (T)Enum.Parse(typeof(T), text, true);
        }
        return (T)System.Convert.ChangeType(text, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
    }

    public static T[] Split<T>(string text, char[] separators)
    {
        if (string.IsNullOrEmpty(text))
        {
            return new T[0];
        }
        return text.Split(separators, StringSplitOptions.RemoveEmptyEntries).Where(s => s.Trim().Length > 0).Select(s => Convert<T>(s)).ToArray();
    }
}
