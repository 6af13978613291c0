/*
 * Shows the user's fever gauge on an Image. On enable and every frame, it takes the skill from
 * Character.user if none is set, enables the button only when fever can be consumed, picks a
 * sprite for the current fever state, tints the image grey when fever cannot be consumed, and sets
 * the fill to the skill's normalized value. UIFeverButton reads the skill cached here through its
 * gauge field.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

namespace FB
{
	public class UIFeverGauge : MonoBehaviour
	{
		public Button button;
		public Text debugFeverNum;

		private Image image;
		private const float MIN = 0;
		private const float MAX = 1;

		private Sprite defaultSprite;
		public Sprite enabledSprite;
		public Sprite pressedSprite;
		public Sprite feverFullSprite;

		/// <summary>
		/// Grey tint, 51/255 on each channel, applied whenever fever cannot be consumed.
		/// </summary>
		public Color disabledColor = new Color(51 / 255f, 51 / 255f, 51 / 255f);

		public CharacterSkill skill;

		private static LuaFunction m_Hook_Awake = null;
		private static LuaFunction m_Fix_Awake = null;
		private static LuaFunction m_Hook_OnEnable = null;
		private static LuaFunction m_Fix_OnEnable = null;
		private static LuaFunction m_Hook_Update = null;
		private static LuaFunction m_Fix_Update = null;
		private static LuaFunction m_Hook_ChangeFeverButtonImage = null;
		private static LuaFunction m_Fix_ChangeFeverButtonImage = null;
		private static LuaFunction m_Hook_UpdateUI = null;
		private static LuaFunction m_Fix_UpdateUI = null;

		/// <summary>
		/// 初期化.
		/// </summary>
		void Awake()
		{
			#region Hook

			if (m_Hook_Awake != null)
			{
				m_Hook_Awake.Call(this);
				return;
			}

			if (m_Fix_Awake != null)
			{
				m_Fix_Awake.Call(this);
			}

			#endregion

			image = this.GetComponent<Image>();
			// The Image's sprite at Awake becomes the default sprite in ChangeFeverButtonImage.
			defaultSprite = image.sprite;
		}

		/// <summary>
		/// Raises the enable event.
		/// </summary>
		void OnEnable()
		{
			#region Hook

			if (m_Hook_OnEnable != null)
			{
				m_Hook_OnEnable.Call(this);
				return;
			}

			if (m_Fix_OnEnable != null)
			{
				m_Fix_OnEnable.Call(this);
			}

			#endregion

			UpdateUI();
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update()
		{
			#region Hook

			if (m_Hook_Update != null)
			{
				m_Hook_Update.Call(this);
				return;
			}

			if (m_Fix_Update != null)
			{
				m_Fix_Update.Call(this);
			}

			#endregion

			UpdateUI();
		}

		/// <summary>
		/// フィーバーボタンのイメージ変更.
		/// </summary>
		private void ChangeFeverButtonImage()
		{
			#region Hook

			if (m_Hook_ChangeFeverButtonImage != null)
			{
				m_Hook_ChangeFeverButtonImage.Call(this);
				return;
			}

			if (m_Fix_ChangeFeverButtonImage != null)
			{
				m_Fix_ChangeFeverButtonImage.Call(this);
			}

			#endregion

			Sprite sprite;
			// Sprite priority: pressed while fever is on; otherwise enabled when fever can be
			// used, full when the fill has reached 1, and the default sprite in all other cases.
			if (skill.fever.isOn)
			{
				sprite = this.pressedSprite;
			}
			else
			{
				if (skill.fever.canConsume && skill.CanFBBehaviour(skill.fever.id))
				{
					sprite = this.enabledSprite;
				}
				else if (image.fillAmount >= 1)
				{
					sprite = this.feverFullSprite;
				}
				else
				{
					sprite = this.defaultSprite;
				}
			}

			if (image.sprite != sprite)
			{
				image.sprite = sprite;
			}
		}

		void UpdateUI()
		{
			#region Hook

			if (m_Hook_UpdateUI != null)
			{
				m_Hook_UpdateUI.Call(this);
				return;
			}

			if (m_Fix_UpdateUI != null)
			{
				m_Fix_UpdateUI.Call(this);
			}

			#endregion

			if (Character.user == null)
			{
				return;
			}

			// Lazily takes the user's skill; without a user or a skill, nothing is updated.
			if (skill == null)
			{
				skill = Character.user.skill;
			}

			if (skill == null)
			{
				return;
			}

			// Unity's bool conversion treats a destroyed Button as false.
			if (button)
			{
				bool interactable = skill.fever.canConsume;
				if (button.interactable != interactable)
				{
					button.interactable = interactable;
				}
			}
			
			//フィーバー中/フィーバーボタンが押せない状態なら、非表示されている
			//非表示されていない && 選択状態　なら色を灰色にする
			ChangeFeverButtonImage();
			
			if (skill.fever.canConsume)
			{
				image.color = Color.white;
			}
			else
			{
				image.color = disabledColor;
			}

			// Lerp from 0 to 1 clamps its input, so a normalized value of 0.4 fills 40% and any
			// value above 1 fills the image completely.
			image.fillAmount = Mathf.Lerp(MIN, MAX, skill.fever.normalizedValue);
		}

		public void ResetSkill()
		{
			// Without a user, the cached skill is kept.
			if (Character.user == null)
				return;

			skill = Character.user.skill;
		}
	}

}
