/*
 * A server-area tab: Init sets the label text, and AddTabData returns a new TabData wrapping this
 * object and its BackGround and CheckMark on every call.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选服界面的分区页签
/// </summary>
public class ServerAreaSlot : MonoBehaviour
{
    public Text label;
    public GameObject BackGround;
    public GameObject CheckMark;

    public void Init(string title)
    {
        label.text = title;
    }

    public TabData AddTabData()
    {
        TabData td = new TabData();
        td.tab = gameObject;
        td.BackGround = BackGround;
        td.CheckMark = CheckMark;
        return td;
    }
}
