using System;
using System.Globalization;
using System.Linq;

/// <summary>String helpers: formatting, title case, and parsing table cells (a value, or a list such as "{1,2,3}") into enums or numbers.</summary>
public static class StringExtension
{
    public static T Convert<T>(this string text)
    {
        text = text.Trim();
        if (typeof(T).IsEnum)
        {
            return (T)Enum.Parse(typeof(T), text, true);
        }
        return (T)System.Convert.ChangeType(text, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string Args(this string format, params object[] args)
    {
        return string.Format(format, args);
    }

    /// <summary>"BACK_dunk" becomes "Back_Dunk": each word capitalised, the rest lower case.</summary>
    public static string ToTitleCase(this string text)
    {
        return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(text.ToLowerInvariant());
    }

    public static T[] Split<T>(this string text, params char[] separators)
    {
        if (string.IsNullOrEmpty(text))
        {
            return new T[0];
        }
        return text.Split(separators, StringSplitOptions.RemoveEmptyEntries).Where(s => s.Trim().Length > 0).Select(s => Convert<T>(s)).ToArray();
    }
}
