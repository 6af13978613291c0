/*
 * Steps two animators in turn, one for the chat/player-data layout and one for the player-data
 * body, and swaps the open and close buttons at each end. A counter goes between 0 and 2, and its
 * direction flips at the ends. From the start, four clicks fire on the body, chat, chat and body
 * animators, in that order.
 */
using UnityEngine;

public class UIObserverChatCharacterDataButton : MonoBehaviour {

    // 채팅과 플레이어 데이터 위치를 위한 애니메이터
    public Animator chatCharacterDataAnimator;
    // 플레이어 데이터 몸체 커지고 작아지는 애니메이터
    public Animator cInfoBodyAnimator;
    public GameObject buttonOpen;
    public GameObject buttonClose;

    // 현재 애니메이터에따라 1 늘어나게 하거나 1 줄어들게 한다
    private Animator currentAnimator;

    private bool isIncreasing;

    private const int MILESTONE = 1;
    private const int DESTINATION = 2;

    /// <summary>
    /// The counter starts at 2 while isIncreasing is false, so the first clicks count down.
    /// </summary>
    private int i = DESTINATION;

    private void Awake()
    {
        // currentAnimator is assigned only when chatCharacterDataAnimator is set. Otherwise it
        // stays null.
        if (chatCharacterDataAnimator != null)
        {
            currentAnimator = cInfoBodyAnimator;
        }
    }

    // 애니메이션 재생
    public void OnClick(string name)
    {
        // 트리거의 이름으로 해당 애니메이션을 실행한다.
        currentAnimator.SetTrigger(name);

        // isIncreasing이 true이면
        if (isIncreasing)
        {
            // For example, from 0 the first up-click gives 1 and switches to the body animator.
            // The next click gives 2, starts counting down and shows the close button.
            i += 1;

            // i가 1보다 이상 2보다 미만이면
            if (i >= MILESTONE && i < DESTINATION)
            {
                currentAnimator = cInfoBodyAnimator;
            } else if (i >= DESTINATION)
            {
                isIncreasing = false;
                SetButtonActive(false);
            }
        } else
        {
            // From 2, the first down-click gives 1 and switches to the chat animator. The next
            // click gives 0, starts counting up and shows the open button.
            i -= 1;

            if (i >= MILESTONE && i < DESTINATION)
            {
                currentAnimator = chatCharacterDataAnimator;
            } else if (i <= 0)
            {
                isIncreasing = true;
                SetButtonActive(true);
            }
        }

    }

    /// <summary>
    /// Shows buttonOpen when value is true and buttonClose when it is false. Each button is changed
    /// only if its state differs.
    /// </summary>
    private void SetButtonActive(bool value)
    {
        if (buttonOpen != null)
        {
            if (buttonOpen.activeSelf != value) buttonOpen.SetActive(value);
        }

        if (buttonClose != null)
        {
            if (buttonClose.activeSelf == value) buttonClose.SetActive(!value);
        }
    }

}
