/*
 * Drives a chat button that opens a row of emotion buttons, sends the chosen emotion through the
 * game manager's chat handler, then locks itself for three seconds while a shadow image drains.
 * OnExpanded toggles the panel and OnEmotionClick sends; both funnel into Expand, which changes
 * nothing while the cooldown or the isHover flag is set. Only Update ends the cooldown. Every
 * method first checks a static Lua hook, which replaces the C# body, and then a Lua fix, which
 * runs before it.
 */
using UnityEngine;
using UnityEngine.UI;
using FB;
using LuaInterface;

namespace FB
{
	public class UIChatButton : MonoBehaviour
	{
		private bool isCoolDown = false;
		private bool isExpanded = false;
		public bool isHover = false;
		private float elapsedTimeForCooldown = 0.0f;
		private const float COOLDOWN_TIME = 3f;
		
		public Sprite defaultSprite;
		public Sprite expandedSprite;
		public Button expandButton;
		public Image cooldownShadow;
		public UIEmotionButton[] expandedButtons;
		public GameObject Background;

		/// <summary>
		/// These are static, so a hook or fix assigned here applies to every instance; a null entry
		/// leaves the C# body as the only behaviour.
		/// </summary>
		private static LuaFunction m_Hook_Update = null;
		private static LuaFunction m_Fix_Update;
		private static LuaFunction m_Hook_Awake;
		private static LuaFunction m_Fix_Awake;
		private static LuaFunction m_Hook_OnEnable;
		private static LuaFunction m_Fix_OnEnable;
		private static LuaFunction m_Hook_Expand;
		private static LuaFunction m_Fix_Expand;
		private static LuaFunction m_Hook_OnExpanded;
		private static LuaFunction m_Fix_OnExpanded;
		private static LuaFunction m_Hook_OnEmotionClick;
		private static LuaFunction m_Fix_OnEmotionClick;
		
		private void Update()
		{
			if (m_Hook_Update != null)
			{
				m_Hook_Update.Call(new object[] { this });
				return;
			}
			if (m_Fix_Update != null)
				m_Fix_Update.Call(new object[] { this });

			if (isCoolDown == true)
			{
				elapsedTimeForCooldown += Time.deltaTime;
				// The fill falls linearly from 1 to 0: after 1.5 s of the 3 s cooldown it is 1 -
				// 1.5/3 = 0.5.
				cooldownShadow.fillAmount = 1f - elapsedTimeForCooldown / COOLDOWN_TIME;
				
				// The button is re-enabled and the shadow hidden only here, so nothing but Update
				// can end the lock.
				if (elapsedTimeForCooldown >= COOLDOWN_TIME)
				{
					isCoolDown = false;
					elapsedTimeForCooldown = 0f;
					expandButton.enabled = true;
					cooldownShadow.enabled = false;
				}
			}
		}
		
		private void Awake()
		{
			if (m_Hook_Awake != null)
			{
				m_Hook_Awake.Call(new object[] { this });
				return;
			}
			if (m_Fix_Awake != null)
				m_Fix_Awake.Call(new object[] { this });

			for (int i = 0; i < expandedButtons.Length; ++i)
			{
				// Keys are numbered by array position, so button 2 reads "INGAME_CHAT_BUTTON2";
				// the array order must match the localized entries.
				string key = Localization.Localize("INGAME_CHAT_BUTTON" + i);
				// Turns the two-character sequence backslash-n in the localized text into a real
				// line break.
				key = key.Replace( "\\n", "\n");
				expandedButtons[i].GetComponentInChildren<Text>().text = key;
			}
		}

		private void OnEnable()
		{
			if (m_Hook_OnEnable != null)
			{
				m_Hook_OnEnable.Call(new object[] { this });
				return;
			}
			if (m_Fix_OnEnable != null)
				m_Fix_OnEnable.Call(new object[] { this });

			isExpanded = false;
			Expand(isExpanded);
		}
		
		private void Expand(bool active)
		{
			if (m_Hook_Expand != null)
			{
				m_Hook_Expand.Call(new object[] { this, active });
				return;
			}
			if (m_Fix_Expand != null)
				m_Fix_Expand.Call(new object[] { this, active });

			// Callers set isExpanded before calling, so when this returns early the flag holds the
			// requested state while the objects and sprite keep the old one.
			if (isCoolDown || isHover)
				return;
			
			isExpanded = active;
			Background.SetActive(active);
			for (int i = 0; i < expandedButtons.Length; ++i)
				expandedButtons[i].gameObject.SetActive(active);
			
			if (active)
				expandButton.image.sprite = expandedSprite;
			else
				expandButton.image.sprite = defaultSprite;
		}
		
		public void OnExpanded()
		{
			if (m_Hook_OnExpanded != null)
			{
				m_Hook_OnExpanded.Call(new object[] { this });
				return;
			}
			if (m_Fix_OnExpanded != null)
				m_Fix_OnExpanded.Call(new object[] { this });

			// This toggles the flag. A refused Expand still leaves the flipped value, so the next
			// click flips it back.
			if (isExpanded)
				isExpanded = false;
			else
				isExpanded = true;
			
			Expand(isExpanded);
		}
		
		public void OnEmotionClick(int index)
		{
			if (m_Hook_OnEmotionClick != null)
			{
				m_Hook_OnEmotionClick.Call(new object[] { this, index });
				return;
			}
			if (m_Fix_OnEmotionClick != null)
				m_Fix_OnEmotionClick.Call(new object[] { this, index });

			Singleton<GameManager>.Instance.chatHandler.Send((Chat.Emotion)index, false);
			isExpanded = false;
			// isHover is cleared before Expand so the collapse is not refused by a hover flag
			// still set.
			isHover = false;
			Expand(isExpanded);
			// The cooldown starts only after Expand, because Expand returns early once isCoolDown
			// is true and the panel would stay open.
			isCoolDown = true;
			expandButton.enabled = false;
			cooldownShadow.enabled = true;
			// The shadow starts full; Update drains it from here.
			cooldownShadow.fillAmount = 1f;
		}
	}
}
