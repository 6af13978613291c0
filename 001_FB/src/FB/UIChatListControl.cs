using UnityEngine;

namespace FB
{
    /// <summary>The in-match chat phrase list: opened and closed by its expand button.</summary>
    public class UIChatListControl : MonoBehaviour
    {
        public GameObject ExpandButton;
        public GameObject list;

        public void OnChatList()
        {
            list.SetActive(true);
        }

        public void OffChatList()
        {
            if (list != null)
            {
                list.SetActive(false);
            }
        }
    }
}
