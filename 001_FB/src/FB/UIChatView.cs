/*
 * Shows up to four recent chat lines as pooled rows, built once in Awake from a template object
 * under chatRoot. AddItem and AddRecommend format rich-text strings into the chatlogs queue and
 * reset a shared timer. While the queue holds at most four entries they redraw at once; otherwise
 * Update drops the oldest entry, one per frame, and redraws. When ten seconds pass with no reset,
 * Update empties the queue and Clean fades every row out through a coroutine whose handle is
 * stored on the row. StopFadeOut cancels those fades before a new line is drawn. Most methods
 * carry a Lua hook that replaces them and a fix that runs first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using FB;
using LuaInterface;

namespace FB
{
	public class UIChatView : MonoBehaviour 
	{
		private const int MAX_CHAT = 4;
		private const float CHAT_LIFE_DURATION = 10;
		private float elapsedTime;
		private Queue<string> chatlogs = new Queue<string>(MAX_CHAT);
		private List<ChatViewListThread> chatViewListThreadList;
		/// <summary>
		/// Because this is a struct, any change to a list element, such as its coroutine handle,
		/// must be made on a copy and written back into the list.
		/// </summary>
		private struct ChatViewListThread
		{
			public GameObject gameObject;
			public Animator animator;
			public Text frontText;
			public Image image;
			public Text rearText;
			public Coroutine coroutine;
			
			public ChatViewListThread(GameObject gameObject, Animator animator, Text frontText, Image image, Text rearText)
			{
				this.gameObject = gameObject;
				this.animator = animator;
				this.frontText = frontText;
				this.image = image;
				this.rearText = rearText;
				this.coroutine = null;
			}
			
			public void SetActive(bool value)
			{
				frontText.gameObject.SetActive(value);
				image.gameObject.SetActive(value);
				rearText.gameObject.SetActive(value);
			}
			
			public void SetText(string value)
			{
				frontText.text = value;
				rearText.text = value;
			}
			
			public void SetCoroutine(Coroutine coroutine)
			{
				this.coroutine = coroutine;
			}
		}
		
		[Header("Components")]
		public Transform chatRoot;
		public GameObject chatViewListThread;
		
		[Header("Keys")]
		public string teamLocalizeKey;
		public string entireLocalizeKey;
		
		[Header("Animation")]
		public float fadeOutDuration = 0.5f;

		[Header("Color")]
		public Color teamNickNameColor;
		public Color defaultNickNameColor;
		public Color teamChatColor;
		public Color defaultChatColor;

		private static LuaFunction m_Hook_Awake = null;
		private static LuaFunction m_Fix_Awake;
		private static LuaFunction m_Hook_Update;
		private static LuaFunction m_Fix_Update;
		private static LuaFunction m_Hook_UpdateUI;
		private static LuaFunction m_Fix_UpdateUI;
		private static LuaFunction m_Hook_ChatViewListThreadDisableCoroutine;
		private static LuaFunction m_Fix_ChatViewListThreadDisableCoroutine;
		private static LuaFunction m_Hook_AddRecommend;
		private static LuaFunction m_Fix_AddRecommend;
		private static LuaFunction m_Hook_AddItem;
		private static LuaFunction m_Fix_AddItem;
		private static LuaFunction m_Hook_ToRGBHex;
		private static LuaFunction m_Fix_ToRGBHex;
		private static LuaFunction m_Hook_ToByte;
		private static LuaFunction m_Fix_ToByte;
		
		
		private void Awake()
		{
			if (m_Hook_Awake != null)
			{
				m_Hook_Awake.Call(new object[] { this });
				return;
			}
			if (m_Fix_Awake != null)
				m_Fix_Awake.Call(new object[] { this });

			chatViewListThreadList = new List<ChatViewListThread>();
			
			for (int i = 0; i < MAX_CHAT; ++i)
			{
				GameObject go = Instantiate(chatViewListThread);
				
				// Takes the first Text under the template as the front text and the second as the
				// rear one; the Image is the one found under the front text.
				Text frontText = go.GetComponentsInChildren<Text>()[0];
				Image image = frontText.GetComponentInChildren<Image>();
				Text rearText = go.GetComponentsInChildren<Text>()[1];
				
				Animator animator = go.GetComponent<Animator>();
				
				ChatViewListThread t = new ChatViewListThread(go, animator, frontText, image, rearText);
				t.SetText(string.Empty);
				chatViewListThreadList.Add(t);
				
				go.transform.SetParent(chatRoot);
				go.transform.Reset();
				go.SetActive(false);
			}
			
			// The template is destroyed once the four copies exist, so the pool cannot be built
			// again from it.
			Destroy(chatViewListThread);
		}
		
		private void Update()
		{
			if (m_Hook_Update != null)
			{
				m_Hook_Update.Call(new object[] { this });
				return;
			}
			if (m_Fix_Update != null)
				m_Fix_Update.Call(new object[] { this });

			if (chatlogs.Count > 0)
			{
				// The timer counts time since the last ResetTimer, which every added line calls,
				// so the ten seconds restart with each message.
				elapsedTime += Time.deltaTime;
				if (elapsedTime >= CHAT_LIFE_DURATION)
				{
					// Clearing before Clean makes its count zero, so every row is faded rather
					// than hidden at once.
					chatlogs.Clear();
					ResetTimer();
					Clean();
				}
			}

			// The Add methods skip redrawing past four lines. For example, a fifth line makes the
			// count 5; the oldest entry is dropped here to leave 4, and UpdateUI redraws with the
			// new line in the last row. Only one entry is dropped per frame.
			if (chatlogs.Count > MAX_CHAT)
			{
				chatlogs.Dequeue();
				ResetTimer();
				UpdateUI();
			}
		}
		
		private void Clean()
		{
			int count = chatlogs.Count;
			
			for (int i = 0; i < chatViewListThreadList.Count; ++i)
			{
				if (count <= 0)
				{
					ChatViewListThread thread = chatViewListThreadList[i];
					// SetCoroutine changes the local copy, which is then written back so
					// StopFadeOut can find the handle.
					thread.SetCoroutine(StartCoroutine(ChatViewListThreadDisableCoroutine(thread)));
					chatViewListThreadList[i] = thread;
				}
				else
					chatViewListThreadList[i].gameObject.SetActive(false);
			}
		}
		
		private void StopFadeOut()
		{
			// StopFadeOut의 경우, 기존에 사라지는 중이던 것들이 강제 종료되므로 코루틴에서 오브젝트 비활성화를 하면 안된다.
			
			StopAllCoroutines();
			// StopAllCoroutines has already halted every fade, so this loop only tidies rows that
			// still carry a handle. A handle is never cleared when a fade finishes, so rows that
			// already faded are hidden and reset here too.
			for (int i = 0; i < chatViewListThreadList.Count; ++i)
			{
				if (chatViewListThreadList[i].coroutine != null)
				{
					StopCoroutine(chatViewListThreadList[i].coroutine);
					ChatViewListThread thread = chatViewListThreadList[i];
					thread.SetCoroutine(null);
					chatViewListThreadList[i] = thread;
					chatViewListThreadList[i].gameObject.SetActive(false);
					// Alpha goes back to 1 because a stopped fade may have left the row partly
					// transparent.
					SetComponentsAlpha(chatViewListThreadList[i], 1f);
				}
			}
		}
		
		private void UpdateUI()
		{
			if (m_Hook_UpdateUI != null)
			{
				m_Hook_UpdateUI.Call(new object[] { this });
				return;
			}
			if (m_Fix_UpdateUI != null)
				m_Fix_UpdateUI.Call(new object[] { this });

			// Rows are filled in queue order, so the oldest line sits in row 0 and the newest in
			// row count - 1. Rows at or past count are left as they are.
			int count = chatlogs.Count;
			
			for (int i = 0; i < chatViewListThreadList.Count; i++)
			{
				if (i < count)
				{
					SetComponentsAlpha(chatViewListThreadList[i], 1f);
					
					// The Begin trigger fires only on the newest row, and only if that row was
					// already active before this call. A row switched on below gets no trigger.
					if (i == (count - 1))
					{
						if (chatViewListThreadList[i].gameObject.activeSelf)
							chatViewListThreadList[i].animator.SetTrigger("Begin");
					}
					
					if (!chatViewListThreadList[i].gameObject.activeSelf)
						chatViewListThreadList[i].gameObject.SetActive(true);
					
					// ToArray copies the queue so it can be read by position.
					chatViewListThreadList[i].SetText(chatlogs.ToArray()[i]);
				}
			}
		}
		
		private void ResetTimer()
		{
			elapsedTime = 0;
		}
		
		private IEnumerator ChatViewListThreadDisableCoroutine(ChatViewListThread chatViewListThread)
		{
			if (m_Hook_ChatViewListThreadDisableCoroutine != null)
			{
				m_Hook_ChatViewListThreadDisableCoroutine.Call(new object[] { this, chatViewListThread });
				yield break;
			}
			if (m_Fix_ChatViewListThreadDisableCoroutine != null)
				m_Fix_ChatViewListThreadDisableCoroutine.Call(new object[] { this, chatViewListThread });

			// This local elapsedTime shadows the field, so a fade never touches the chat lifetime
			// timer.
			float elapsedTime = 0f;
			
			while(elapsedTime < fadeOutDuration)
			{
				elapsedTime += Time.deltaTime;
				// Clamping makes the last step reach t = 1 and alpha 0. For example, with
				// fadeOutDuration 0.5, after 0.2 s t is 0.4 and alpha is 0.6.
				if (elapsedTime > fadeOutDuration)
					elapsedTime = fadeOutDuration;
				
				float t = elapsedTime / fadeOutDuration;
				
				SetComponentsAlpha(chatViewListThread,  Mathf.Lerp(1f, 0f, t));
				
				yield return new WaitForEndOfFrame();
			}

			chatViewListThread.gameObject.SetActive(false);
			// Full alpha is restored after hiding so the row shows at once when UpdateUI reuses
			// it.
			SetComponentsAlpha(chatViewListThread, 1f);
		}
		
		/// <summary>
		/// Fades the three parts through their CanvasRenderer alpha; the row's GameObject and
		/// Animator are not touched.
		/// </summary>
		private void SetComponentsAlpha(ChatViewListThread chatViewListThread, float value)
		{
			chatViewListThread.frontText.canvasRenderer.SetAlpha(value);
			chatViewListThread.image.canvasRenderer.SetAlpha(value);
			chatViewListThread.rearText.canvasRenderer.SetAlpha(value);
		}
		
		public void AddRecommend(string StrSystem, string StrChat1, string StrNick, string StrChat2)
		{
			if (m_Hook_AddRecommend != null)
			{
				m_Hook_AddRecommend.Call(new object[] { this, StrSystem, StrChat1, StrNick, StrChat2 });
				return;
			}
			if (m_Fix_AddRecommend != null)
				m_Fix_AddRecommend.Call(new object[] { this, StrSystem, StrChat1, StrNick, StrChat2 });

			string sysColor = "#ff942a";
			string nickColor = "#ffffff";
            string str = null;

            // With no nickname the short form is used, and StrChat2 is not shown.
            if (StrNick == null)
            {
                str = string.Format("<color={0}>[{1}]</color> <color={2}>{3}</color>",
					sysColor, StrSystem, sysColor, StrChat1);
            }
            else
            {
                str = string.Format("<color={0}>[{1}]</color> <color={2}>{3}</color> <color={4}>{5}</color> <color={6}>{7}</color>",
					sysColor, StrSystem, sysColor, StrChat1, nickColor, StrNick, sysColor, StrChat2);
            }

            chatlogs.Enqueue(str);
			ResetTimer();

            // Past four lines the redraw is left to Update, which first drops the oldest entry.
            if (chatlogs.Count <= MAX_CHAT)
            {
				StopFadeOut();
				UpdateUI();
			}
		}

		public void AddItem(FB.Chat chat)
		{
			if (m_Hook_AddItem != null)
			{
				m_Hook_AddItem.Call(new object[] { this, chat });
				return;
			}
			if (m_Fix_AddItem != null)
				m_Fix_AddItem.Call(new object[] { this, chat });

			Character character = Character.GetByID(chat.charId);
			// The emotion's numeric value is used as the table index.
			ChattingTable.Row chattingTable = ChattingTable.Find_index((int)chat.emotion);

			if (chattingTable == null || character == null)
				return;

			// index로 묶는 이유는 엔딩 몇 개의 버튼 UI에 전용 행이 있기 때문
			if (chattingTable.index < 100) 
			{
				// Only rows with an index below 100 reach this branch. Rows at 100 or more go to
				// the emoticon display instead, with no chat line and no sound.
				string chatColor = ToRGBHex (defaultChatColor);
				string teamColor = ToRGBHex (defaultNickNameColor);
				string nickNameKey = entireLocalizeKey;

				// In observer mode the observed team counts as the viewer's team; otherwise the
				// user's own team is used.
				int myTeam = Singleton<CharacterManager>.Instance.m_nObserverTargetTeam;
			
				if (Singleton<GameManager>.Instance.m_bMyObserverMode == false)
					myTeam = Character.user.team;
				
				// Team colouring needs both a matching team and a team-only message. When both
				// hold, the nickname and the chat text both take teamChatColor.
				if (character.team == myTeam && chat.toSameTeam) 
				{
					nickNameKey = teamLocalizeKey;
					chatColor = ToRGBHex(teamChatColor);
					teamColor = ToRGBHex(teamChatColor);
				}

				nickNameKey = Localization.Localize(nickNameKey);

				string chattingKey = Localization.Localize(chattingTable.chattingKey);
				string str = string.Format("<color={0}>{1}[{2}]</color> <color={3}>{4}</color>", 
						teamColor, nickNameKey, character.nickName, chatColor, chattingKey);
				chatlogs.Enqueue(str);
				ResetTimer();
				if (chatlogs.Count <= MAX_CHAT) 
				{
					StopFadeOut();
					UpdateUI();	
				}

				// The sound plays even when the line was queued beyond four and not yet drawn.
				PlaySound(character, chat.emotion);

			} 
			else
				Singleton<GameManager>.Instance.ui.plays.emoticon.SetEmoticon(character, chattingTable.chattingKey, false);
		}
		
		private void PlaySound(Character character, Chat.Emotion emotion)
		{
			string WWiseID = string.Empty;
			
			// Only the three listed emotions have a sound; any other emotion returns without
			// playing.
			switch(emotion)
			{
			case Chat.Emotion.GOODJOB:
				WWiseID = "Button_Good";
				break;
			case Chat.Emotion.SORRY:
				WWiseID = "Button_Sad";
				break;
			case Chat.Emotion.NICEPASS:
				WWiseID = "Button_Nice";
				break;
			default:
				return;
			}
			
			character.GetComponent<CharacterSound>().ChatSound(WWiseID);
		}

		/// <summary>
		/// Builds "#RRGGBB" from red, green and blue, dropping alpha. For example, Color(1, 0.5, 0)
		/// gives ToByte values 255, 127 and 0, and so "#FF7F00". A hook's result is converted to a
		/// string and returned in place of this.
		/// </summary>
		public static string ToRGBHex(Color c)
		{
			if (m_Hook_ToRGBHex != null)
				return System.Convert.ToString(m_Hook_ToRGBHex.Call(new object[] { c })[0]);
			if (m_Fix_ToRGBHex != null)
				m_Fix_ToRGBHex.Call(new object[] { c });

			return string.Format("#{0:X2}{1:X2}{2:X2}", ToByte(c.r), ToByte(c.g), ToByte(c.b));
		}
		
		private static byte ToByte(float f)
		{
			if (m_Hook_ToByte != null)
				return System.Convert.ToByte(m_Hook_ToByte.Call(new object[] { (double)f })[0]);
			if (m_Fix_ToByte != null)
				m_Fix_ToByte.Call(new object[] { (double)f });

			// Clamping keeps the product within 0 to 255, so 1.2 becomes 255 and -0.1 becomes 0.
			// The cast truncates, so 0.5 gives 127, not 128.
			f = Mathf.Clamp01(f);
			return (byte)(f * 255);
		}
		
	} // class
} // namespace
