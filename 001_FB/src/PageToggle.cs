/*
 * One page tab: its page index, Toggle and label, all set by PageManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageToggle : MonoBehaviour {
    public int index;
    public Toggle toggle;
    public Text lable;
}
