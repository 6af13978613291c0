/*
 * Dictionary extension methods that return the same dictionary so calls can chain. TryAdd keeps an
 * existing entry, and AddOrReplace overwrites it. LobbyPlayerDataAddOrReplace updates an existing
 * LobbyPlayerData in place, so references to the stored object stay valid. PageDataManager<T> is
 * an empty generic class constrained to PagesData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public static class DictionaryExtension
{
    public static Dictionary<TKey, TValue> TryAdd<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value)
    {
        if (!dict.ContainsKey(key))
        {
            dict.Add(key, value);
        }

        return dict;
    }
    public static Dictionary<TKey, TValue> AddOrReplace<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value)
    {
        dict[key] = value;

        return dict;
    }

    public static Dictionary<TKey, TValue> LobbyPlayerDataAddOrReplace<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value) where TValue : LobbyPlayerData
    {
        if (dict.ContainsKey(key))
        {
            // Copies five fields into the stored object; its other fields and its identity are
            // kept.
            dict[key].PlayerName = value.PlayerName;
            dict[key].TotalNum = value.TotalNum;
            dict[key].WinNum = value.WinNum;
            dict[key].LoseNum = value.LoseNum;
            dict[key].Rate = value.Rate;
        }
        else
        {
            dict[key] = value;
        }

        return dict;
    }

}
public class PageDataManager<T> where T : PagesData
{
}
