using UnityEngine;

namespace FB
{
    /// <summary>The in-match chat phrase list and the button that expands it; OffChatList closes it.</summary>
    public class UIChatListControl : MonoBehaviour
    {
        public GameObject ExpandButton;
        public GameObject list;

        public void OffChatList()
        {
            if (list != null)
            {
                list.SetActive(false);
            }
        }
    }
}
