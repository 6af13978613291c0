/*
 * Runs the in-match chat UI. Initialize switches chat on or off by game mode and caches the chat
 * view and list controls that the other methods use. Add routes fever emotions to CharacterManager
 * whether chat is on or not, and shows other chats only when it is on. Send posts the local user's
 * emotion through Messenger.
 */
using UnityEngine;
using LuaInterface;

namespace FB
{
    public class ChatHandler
	{
        private UIChatView uiChatView;
        private UIChatListControl uiChatList;

        private bool isOn = false;

        private static LuaFunction m_Hook_Add = null;
        private static LuaFunction m_Fix_Add;
        private static LuaFunction m_Hook_ActiveChatUI;
        private static LuaFunction m_Fix_ActiveChatUI;

		/// <summary>
		/// Must run before AddRecommend, Add or ActiveChatUI, because those use the UI references
		/// set here. Always returns true.
		/// </summary>
		public bool Initialize(FBLobby2Game.GameMode gameMode, GameManager gameManager)
		{
			switch (gameMode)
			{
				// The modes listed here turn chat off; every other mode turns it on.
				case FBLobby2Game.GameMode.FREE:
				case FBLobby2Game.GameMode.REPLAY:
				case FBLobby2Game.GameMode.TRAINING:
				case FBLobby2Game.GameMode.TUTORIAL:
					isOn = false;
					break;
				default:
					isOn = true;
					break;
			}

            uiChatList = gameManager.ui.plays.controls.chatList;
            uiChatView = gameManager.ui.plays.chatView;
            // Called after both references are assigned, because ActiveChatUI toggles their game
            // objects.
            ActiveChatUI(isOn);

            gameManager.ui.loading.UpdateInfo("Chat Setting Complete");

			return true;
		}

		public void AddRecommend(string StrSystem, string StrChat1, string StrNick, string StrChat2)
		{
			// Recommendations are dropped when chat is off.
			if (!isOn) return;
			uiChatView.AddRecommend(StrSystem, StrChat1, StrNick, StrChat2);
		}

		public void Add(Chat chat)
		{
            if (m_Hook_Add != null)
            {
                m_Hook_Add.Call(this, chat);
            }
            else
            {
                if (m_Fix_Add != null)
                {
                    m_Fix_Add.Call(new object[]{this, chat});
                }
                // Fever alarms are handled before the isOn check, so they still reach
                // CharacterManager in modes where chat is off.
                if (chat.emotion == Chat.Emotion.FEVER_ENABLE || chat.emotion == Chat.Emotion.FEVER_DISABLE)
                {
                    bool isFeverOn = chat.emotion == Chat.Emotion.FEVER_ENABLE ? true : false;
                    Singleton<CharacterManager>.Instance.SetFeverAlarmActive(isFeverOn, chat.charId);
                }
                else
                {
                    if (!isOn)
                        return;
                    uiChatView.AddItem(chat);
                }
            }
		}

		private void ActiveChatUI(bool value)
		{
            if (m_Hook_ActiveChatUI != null)
            {
                m_Hook_ActiveChatUI.Call(this, value);
            }
            else
            {
                if (m_Fix_ActiveChatUI != null)
                {
                    m_Fix_ActiveChatUI.Call(new object[]{this, value});
                }
                uiChatView.gameObject.SetActive(value);
                uiChatList.gameObject.SetActive(value);
            }
		}
		
		public void Send(Chat.Emotion emotion, bool toSameTeam)
		{
			var chat = new Chat();
			chat.charId = Character.user.charID;
			chat.emotion = emotion;
			chat.toSameTeam = toSameTeam;
			// The chat carries the current user's charID and is sent with message id 10100u.
			Messenger.Send<Chat>(10100u, chat);
		}
    }
}
