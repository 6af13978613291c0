/*
 * Thin wrappers over Unity's Debug logging. Normal and Warning pass their arguments through
 * string.Format. List logs a list's name, count and items, each followed by a comma.
 */
using UnityEngine;

public static class Log
{
    public static  void Normal(string format, params object[] args)
    {
        Debug.Log(string.Format(format, args));
    }

    public static  void Warning(string format, params object[] args)
    {
        Debug.LogWarning(string.Format(format, args));
    }

    public static void List<T>(string listName, System.Collections.Generic.List<T> list)
    {
        string str = string.Empty;
        foreach (var item in list)
        {
            // Every item gets a trailing comma, so a list of 1 and 2 named "ids" logs "ids(2):
            // 1,2,".
            str += item.ToString() + ",";
        }
        Debug.LogFormat("{0}({1}): {2}", listName, list.Count, str);
    }
}
