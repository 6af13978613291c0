/*
 * Holds one static string table, loaded from a UTF-8 text asset, and looks keys up in it. Init
 * wraps the asset bytes in a reader and hands it to SetLanguage, which takes the first line as the
 * language name and then reads alternating key and value lines, unescaped, into a dictionary.
 * GetString returns the stored translation, or the key itself when no table is loaded or the key
 * is absent.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;

public class LocalStringInternal
{

    /// <summary>
    /// Stays "zh-cn" until SetLanguage reads a first line.
    /// </summary>
    private static string currentLanguage = "zh-cn";
    static public string CurrentLanguage
    {
        get
        {
            return currentLanguage;
        }
    }

    static Dictionary<string, string> translation = null;
    static bool inited = false;

    public static string GetString(string key)
    {
        if (!inited)
        {
            Debug.LogWarningFormat("Try to GetString before init:[{0}]", key);
        }

        if (null == translation)
        {
            return key;
        }

        string ret;
        if(!translation.TryGetValue(key, out ret))
        {
            Debug.LogWarningFormat("Try to GetString but not found![{0}]", key);
            ret = key;
        }
        return ret;
    }

    /// <summary>
    /// The regex alternation tries a doubled backslash first, so the three characters backslash,
    /// backslash, n become backslash plus n rather than a newline.
    /// </summary>
    static MatchEvaluator dm = delegate (Match m)
    {
        switch (m.Value)
        {
            case "\\\\":
                return "\\";
            case "\\n":
                return "\n";
            case "\\r":
                return "\r";
        }
        return m.Value;
    };
    static string descapeString(string s)
    {
        return Regex.Replace(s, @"\\\\|\\n|\\r", dm);
    }

    static bool SetLanguage(StreamReader reader)
    {
        // Set before reading, so even a failed load stops the before-init warning.
        inited = true;

        try
        {
            string lineReader = reader.ReadLine();
            currentLanguage = lineReader;
            // A file holding only the language line leaves the table untouched, so GetString keeps
            // returning keys.
            if (reader.EndOfStream) //当字符表中不存在Id,则用中文
            {
                return true;
            }

            translation = new Dictionary<string, string>();
            while (!reader.EndOfStream)
            {
                string key = reader.ReadLine();
                if (key == null) key = string.Empty;
                // With an odd number of lines the last key gets an empty value.
                string value = reader.ReadLine();
                if (value == null) value = string.Empty;

                // Add throws on a repeated key; the catch below then returns false with the partly
                // filled table still in place.
                translation.Add(descapeString(key), descapeString(value));
            }

            reader.Close();

            if (translation.Count == 0)
            {
                translation = null;
            }

            return true;
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
            Debug.Log(ex.StackTrace);
            return false;
        }
    }

    public static void Init(TextAsset text)
    {
        if (null != text)
        {
            // The success flag from SetLanguage is dropped, and a null asset changes nothing.
            SetLanguage(new StreamReader(new MemoryStream(text.bytes, false), System.Text.Encoding.UTF8));
        }
    }
}
