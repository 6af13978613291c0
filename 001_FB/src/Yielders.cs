/*
 * Caches wait objects: one shared WaitForEndOfFrame, and Get returns the same WaitForSeconds for
 * equal second values, creating it on first request.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 协程等待对象缓存，避免每次 new
/// </summary>
public static class Yielders
{
    public static readonly WaitForEndOfFrame EndOfFrame = new WaitForEndOfFrame();
    /// <summary>
    /// Keyed by the exact float value; entries are never removed.
    /// </summary>
    static readonly Dictionary<float, WaitForSeconds> waits = new Dictionary<float, WaitForSeconds>();

    public static WaitForSeconds Get(float seconds)
    {
        WaitForSeconds w;
        if (!waits.TryGetValue(seconds, out w))
        {
            w = new WaitForSeconds(seconds);
            waits[seconds] = w;
        }
        return w;
    }
}
