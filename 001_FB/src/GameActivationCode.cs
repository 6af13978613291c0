/*
 * Shows a cleared code box and passes the typed code to FBGame_Title, which hides the box through
 * the supplied callback.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 激活码输入框（登录返回 need_activity_code 时显示），确认后交给 FBGame_Title.OnInputCode
/// </summary>
public class GameActivationCode : MonoBehaviour
{
    public InputField inputField;
    public FBGame_Title title;

    public void ShowActivationCode()
    {
        inputField.text = string.Empty;
        gameObject.SetActive(true);
    }

    public void OnClickOk()
    {
        // Empty input does nothing, and the box stays open.
        if (string.IsNullOrEmpty(inputField.text)) return;
        title.OnInputCode(inputField.text, () => gameObject.SetActive(false));
    }
}
