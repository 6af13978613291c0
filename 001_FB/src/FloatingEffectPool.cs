/*
 * Shows floating text messages from a pool of Text copies of template. Each copy waits time
 * seconds, rises for about one second if moveUp, then is hidden and pushed back onto the pool for
 * reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 飘字提示：从池中取一个提示文本，停留 time 秒后向上淡出并回收
/// </summary>
public class FloatingEffectPool : MonoBehaviour
{
    public Text template;
    readonly Stack<Text> pool = new Stack<Text>();

    public void OnClickShowFloatingEffect(string msg, float time = 0.5f, int count = 1, bool moveUp = true)
    {
        Debug.Log("[FloatingEffect] " + msg);
        for (int i = 0; i < count; i++)
        {
            // A pooled copy is reused when available, otherwise template is cloned under this
            // object; count above 1 stacks identical copies at the same spot.
            Text t = pool.Count > 0 ? pool.Pop() : Instantiate(template, transform);
            t.text = msg;
            t.transform.localPosition = Vector3.zero;
            t.gameObject.SetActive(true);
            StartCoroutine(Float(t, time, moveUp));
        }
    }

    IEnumerator Float(Text t, float time, bool moveUp)
    {
        yield return Yielders.Get(time);
        // The loop runs for about one second of frame time at 100 units per second, so a copy ends
        // roughly 100 units higher.
        for (float f = 0; f < 1f; f += Time.deltaTime)
        {
            if (moveUp) t.transform.localPosition += Vector3.up * 100f * Time.deltaTime;
            yield return null;
        }
        t.gameObject.SetActive(false);
        pool.Push(t);
    }
}
