/*
 * Toggles the top-left info and score panels together with the open and close buttons. A user
 * click records the chosen state, and later calls from code may not reopen a view that the user
 * has closed.
 */
using UnityEngine;

/// <summary>
/// 왼쪽 상단에 경기정보, 스코어 창을 끄고 키는 버튼을 누를 시 토글되는 스크립트
/// </summary>
public class UIObserverViewButton : MonoBehaviour {

    public GameObject[] gameObjectToDisable;

    public GameObject closeButton;
    public GameObject openButton;

    private bool isViewOpen = true;

    /// <summary>
    /// A click flips the stored state and applies it even when it means reopening.
    /// </summary>
    public void OnClick()
    {
        isViewOpen = !isViewOpen;

        SetActiveObjects(isViewOpen, true);
    }

    public void SetActiveObjects(bool value)
    {
        SetActiveObjects(value, false);
    }

    public void SetActiveObjects(bool value, bool ignoreViewIsOpen)
    {
        // Without ignoreViewIsOpen, a request to show is replaced by the user's stored choice, so
        // the panels stay hidden if the user closed them. Requests to hide always go through.
        if (!ignoreViewIsOpen && value && value != isViewOpen) value = isViewOpen;

        GameObject enable = null;
        GameObject disable = null;

        if (value)
        {
            disable = closeButton;
            enable = openButton;
        } else
        {
            disable = openButton;
            enable = closeButton;
        }

        // The buttons are swapped only when both of them are assigned.
        if (disable != null && enable != null)
        {
            disable.SetActive(false);
            enable.SetActive(true);
        }


        if (gameObjectToDisable != null)
        {
            // Every entry must be non-null, because each one is set active or inactive in turn.
            for (int i = 0; i < gameObjectToDisable.Length; i++)
            {
                gameObjectToDisable[i].SetActive(value);
            }
        }
    }

}
