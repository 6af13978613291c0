/*
 * Modal prompt: Show stores the text and optional OK/Cancel callbacks and activates the box; while
 * active it listens to both button wrappers, and either click runs its callback, if set, then
 * hides the box.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class CLaunchMessageBox : MonoBehaviour
{
    [SerializeField]
    private Text m_MessageText;
    [SerializeField]
    private Text m_TitleText;
    [SerializeField]
    private CLaunchButton m_OkButton;
    [SerializeField]
    private CLaunchButton m_CancelButton;

    private Action OnOkButtonClick;
    private Action OnCancelButtonClick;
    public void Init(Font m_Font)
    {
        m_MessageText.font = m_Font;
        m_TitleText.font = m_Font;
        m_OkButton.Init(m_Font);
        m_CancelButton.Init(m_Font);
    }

    void OnDestroy()
    {
        if (m_MessageText != null)
        {
            m_MessageText.font = null;
        }

        OnOkButtonClick = null;
        OnCancelButtonClick = null;
    }

    public void Show(string msg, Action okAction = null, Action cancelAction = null)
    {
        m_MessageText.text = msg;
        // Each Show replaces both callbacks, so a null argument clears any action left from an
        // earlier prompt.
        OnOkButtonClick = okAction;
        OnCancelButtonClick = cancelAction;

        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    #region 生命週期方法

    void OnEnable()
    {
        // Handlers live only while the box is visible; OnDisable removes them, so repeated Show
        // calls add no duplicates.
        m_OkButton.OnClick += OkButtonClick;
        m_CancelButton.OnClick += CancelButtonClick;
    }

    void OnDisable()
    {
        m_OkButton.OnClick -= OkButtonClick;
        m_CancelButton.OnClick -= CancelButtonClick;
    }

    #endregion

    #region 按鈕事件方法

    private void OkButtonClick(CLaunchButton button)
    {
        if (OnOkButtonClick != null)
        {
            OnOkButtonClick();
        }
        // Close runs after the callback, so a callback that calls Show again has its new box
        // hidden at once.
        Close();
    }

    private void CancelButtonClick(CLaunchButton button)
    {
        if (OnCancelButtonClick != null)
        {
            OnCancelButtonClick();
        }
        Close();
    }

    #endregion
}
