/*
 * Text readout of key/value pairs. Add inserts or overwrites an entry and immediately rebuilds the
 * sibling Text with one "key:value" line per entry, showing float and double values to three
 * decimals.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class KeyValueDebugText : MonoBehaviour
{
    private Text ui;

    private Dictionary<object, object> dict = new Dictionary<object, object>();

    void Awake()
    {
        ui = GetComponent<Text>();
    }

    public void Add(object key, object value)
    {
        if (dict.ContainsKey(key))
        {
            dict[key] = value;
        }
        else
        {
            dict.Add(key, value);
        }

        UpdateText();
    }

    private void UpdateText()
    {
        string str = string.Empty;
        foreach (var pair in dict)
        {
            // Values must be non-null, because GetType is called on each one during the rebuild.
            if (pair.Value.GetType() == typeof(float) || pair.Value.GetType() == typeof(double))
            {
                str += string.Format("{0}:{1:f3}\n", pair.Key, pair.Value);
            }
            else
            {
                str += string.Format("{0}:{1}\n", pair.Key, pair.Value);
            }
        }
        // Without a Text on this object, Add still updates the dictionary but nothing is
        // displayed.
        if (ui)
        {
            ui.text = str.Trim();
        }
    }
}
