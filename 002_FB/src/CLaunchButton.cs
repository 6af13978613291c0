/*
 * Forwards UI Button clicks to OnClick subscribers, passing itself as sender, and applies a shared
 * font to its label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class CLaunchButton : MonoBehaviour
{
    [SerializeField]
    private Text m_Text;
    [SerializeField]
    private Button m_Button;

    public Action<CLaunchButton> OnClick;

    public void Init(Font m_Font)
    {
        m_Text.font = m_Font;
    }

    void OnDestroy()
    {
        if (m_Text != null)
        {
            m_Text.font = null;
        }
    }

    #region 生命週期方法

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled object forwards no clicks and
        // re-enabling adds no duplicate listener.
        m_Button.onClick.AddListener(On_Click);
    }

    void OnDisable()
    {
        m_Button.onClick.RemoveListener(On_Click);
    }

    #endregion

    #region 按鈕事件方法

    private void On_Click()
    {
        if (OnClick != null)
        {
            OnClick(this);
        }
    }

    #endregion
}
