/*
 * Singleton debug overlay. _Screen records a key and its value as text, and each FixedUpdate
 * rebuilds the screen Text with one "key: value" line per key. GetComponentDebugText returns the
 * label among this object's children that tracks a given Transform. When none exists, it creates
 * one from the prefab, parents it here, and points it at that Transform.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using FB;

public class DebugText : Singleton<DebugText>
{
    public Text screen;

    public GameObject componentDebugTextPrefab;

    private Dictionary<string, string> screenTexts = new Dictionary<string, string>();

    private void FixedUpdate()
    {
        string s = string.Empty;
        foreach (var item in screenTexts)
        {
            s += item.Key + ": " + item.Value + "\n";
        }
        screen.text = s;
    }

    private void _Screen(string key, object val)
    {
        // Floats are formatted to three decimals, so 1.23456f is shown as 1.235. val must not be
        // null, because GetType is called on it.
        if (val.GetType() == typeof(float))
            val = string.Format("{0:f3}", val);

        if (!screenTexts.ContainsKey(key))
        {
            screenTexts.Add(key, val.ToString());
        }
        else
        {
            screenTexts[key] = val.ToString();
        }
    }

    ComponentDebugText GetComponentDebugText(Transform component)
    {
        ComponentDebugText t = null;
        ComponentDebugText[] childTexts = GetComponentsInChildren<ComponentDebugText>();
        // If several child labels track the same Transform, the last match in child order is
        // returned.
        foreach (ComponentDebugText item in childTexts)
        {
            if (item.component == component)
            {
                t = item;
            }
        }
        if (t == null)
        {
            GameObject dbgobj = GameObject.Instantiate(componentDebugTextPrefab) as GameObject;
            // Parenting the new label under this object lets later calls find it through
            // GetComponentsInChildren instead of creating another one.
            dbgobj.transform.SetParent(transform);
            t = dbgobj.GetComponent<ComponentDebugText>();
            t.component = component;
        }
        return t;
    }
}
