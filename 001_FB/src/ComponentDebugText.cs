/*
 * Screen-space label that follows a target Transform and lists named debug values. Value stores or
 * overwrites an entry and replaces null with the text "null". Each FixedUpdate projects the
 * target's world position through the CameraManager singleton's current camera, moves this object
 * there, and rewrites the child Text with one "name:value" line per entry. When the target is
 * gone, the label destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using FB;

public class ComponentDebugText : MonoBehaviour
{
    public Transform component;

    private Text ui;

    public Dictionary<string, object> values = new Dictionary<string, object>();

    void Awake()
    {
        ui = GetComponentInChildren<Text>();
    }

    private void FixedUpdate()
    {
        if (component == null)
        {
            Destroy(gameObject);
            return;
        }

        // With no current camera, the label neither moves nor refreshes its text.
        if (Singleton<CameraManager>.Instance.current == null)
            return;

        var worldPos = component.transform.position;
        var objPos = Singleton<CameraManager>.Instance.current.WorldToScreenPoint(worldPos);
        transform.position = objPos;

        string s = string.Empty;
        foreach (var item in values)
        {
            s += string.Format("{0}:{1}\n", item.Key, item.Value.ToString());
        }
        // Trim removes the newline left after the last entry.
        ui.text = s.Trim();
    }

    public void Value(string valueName, object value)
    {
        if (value == null)
        {
            Debug.LogWarning("Debug Component Value is Null when name is " + valueName);
            value = "null";
        }
        if (!values.ContainsKey(valueName))
        {
            values.Add(valueName, value);
        }
        else
        {
            values[valueName] = value;
        }
    }
}
