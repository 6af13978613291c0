/*
 * Show sets the message and configures both buttons through SetButton, then activates the panel. A
 * button given null text stays hidden. A shown button's click hides the panel first and then runs
 * its action, if one was given.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 自定义按键布局界面的提示面板：一段说明，可带一个或两个按钮
/// </summary>
public class CompositionOptionPanel : MonoBehaviour
{
    public Text contentText;
    public Button positiveButton;
    public Text positiveText;
    public Button negativeButton;
    public Text negativeText;

    public void Show(string content, string positiveContent = null, Action positiveAction = null, string negativeContent = null, Action negativeAction = null)
    {
        contentText.text = content;
        SetButton(positiveButton, positiveText, positiveContent, positiveAction);
        SetButton(negativeButton, negativeText, negativeContent, negativeAction);
        gameObject.SetActive(true);
    }

    void SetButton(Button button, Text label, string content, Action action)
    {
        button.gameObject.SetActive(content != null);
        // Listeners are cleared on every call, hidden buttons included, so reusing the panel never
        // runs an action from an earlier Show.
        button.onClick.RemoveAllListeners();
        if (content == null) return;
        label.text = content;
        button.onClick.AddListener(() => { Hide(); if (action != null) action(); });
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
