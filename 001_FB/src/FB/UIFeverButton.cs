/*
 * Drives the in-match fever button. Each frame it refreshes the recovery readout and the
 * consumption multiplier, plays the "+N" action-gauge popup, raises fever enable/disable chat
 * emotions on transitions, and switches the button and the full-gauge marker on or off. Start
 * waits until the linked UIFeverGauge has a skill whose setup is done, then hides the object if
 * the fever id is None, or else fills in the skill name and icon. Press state lives in the static
 * _isPressed: OnFeverDown sets it, and OnFeverUp, OnDisable, a one-second release coroutine or
 * SetInteractable clear it. SetInteractable also sets isIgnore, which blocks presses until
 * FixedUpdate finds the fever skill no longer held by the user's behaviour.
 */
using LuaFramework;
using LuaInterface;
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace FB
{
	public class UIFeverButton : MonoBehaviour
	{
		/// <summary>
		/// Each method has a pair of Lua functions that it checks on entry. A non-null Hook
		/// function replaces the C# body, and the method returns right after calling it. A non-null
		/// Fix function runs first, and then the C# body continues.
		/// </summary>
		private static LuaFunction m_Hook_Awake = null;
		private static LuaFunction m_Fix_Awake = null;

		private static LuaFunction m_Hook_Start = null;
		private static LuaFunction m_Fix_Start = null;

		private static LuaFunction m_Hook_OnDisable = null;
		private static LuaFunction m_Fix_OnDisable = null;

		private static LuaFunction m_Hook_Update = null;
		private static LuaFunction m_Fix_Update = null;

		private static LuaFunction m_Hook_UpdateFeverText = null;
		private static LuaFunction m_Fix_UpdateFeverText = null;

		private static LuaFunction m_Hook_RecoveryFeverGage = null;
		private static LuaFunction m_Fix_RecoveryFeverGage = null;

		private static LuaFunction m_Hook_ActionGageAdd = null;
		private static LuaFunction m_Fix_ActionGageAdd = null;

		private static LuaFunction m_Hook_EndAnimationDone_1 = null;
		private static LuaFunction m_Fix_EndAnimationDone_1 = null;

		private static LuaFunction m_Hook_UpdateIcon = null;
		private static LuaFunction m_Fix_UpdateIcon = null;

		private static LuaFunction m_Hook_GetIcon = null;
		private static LuaFunction m_Fix_GetIcon = null;

		private static LuaFunction m_Hook_SetInteractable = null;
		private static LuaFunction m_Fix_SetInteractable = null;

		private static LuaFunction m_Hook_FixedUpdate = null;
		private static LuaFunction m_Fix_FixedUpdate = null;

		private static LuaFunction m_Hook_PendingReleasePressed = null;
		private static LuaFunction m_Fix_PendingReleasePressed = null;

		private static LuaFunction m_Hook_OnFeverDown = null;
		private static LuaFunction m_Fix_OnFeverDown = null;

		private static LuaFunction m_Hook_OnFeverUp = null;
		private static LuaFunction m_Fix_OnFeverUp = null;


		public UIFeverButton() : base()
		{
		}

		/// <summary>
		/// One-shot request read by ActionGageAdd: setting it to true shows the "+N" popup once,
		/// and ActionGageAdd then resets it to false.
		/// </summary>
		public bool singlefeveraniOn = false;

		public Button button;
		public UIFeverGauge gauge;

		public GameObject feverFull;
		public Text text;

		public Image feverIcon;

		public Text fever_textConsumptionpossibility;
		public Text fever_textRecoveryValue;
		public Text fever_textConsumption;
		/// <summary>
		/// Seconds accumulated since the recovery text was last written; RecoveryFeverGage compares
		/// it against checkTime.
		/// </summary>
		public float timeSpan;
		public float checkTime;
		/// <summary>
		/// Starts at -1, a value RecoveryFeverGage never assigns, so the first assignment (even 0)
		/// always writes the "xN" text.
		/// </summary>
		private int _feverConsumptionCount = -1;

		public UnityEngine.Animator fever_ani;
		public Text feve_aniText;
		public float aniEndTime;

		/// <summary>
		/// Remembers whether FEVER_ENABLE was the last emotion sent, so Update sends each chat
		/// emotion once per change of canConsume rather than every frame.
		/// </summary>
		private bool isAlarmActive;

		#region フィーバーのボタンの状態管理

		/// <summary>
		/// Both backing flags are static, so the press state is shared by the class rather than
		/// kept per button.
		/// </summary>
		public static bool isPressed
		{
			get
			{
				return _isPressed;
			}
		}

		private static bool _isPressed = false;
		/// <summary>
		/// While true, OnFeverDown and OnFeverUp do nothing, and FixedUpdate keeps the button
		/// disabled.
		/// </summary>
		private static bool isIgnore = false;

		#endregion

		/// <summary>
		/// Awake this instance.
		/// </summary>
		private void Awake()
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

			// Initialize runs only when no Hook_Awake has replaced this method.
			this.Initialize();
		}

		/// <summary>
		/// FeverButton共通の初期化処理.
		/// </summary>
		public void Initialize()
		{
			// Instance and the press flag are reset even in observer mode. The text and timer
			// setup below is skipped there, so timeSpan and checkTime keep their serialized
			// values.
			Instance = this;

			_isPressed = false;

			if (Singleton<GameManager>.Instance.m_bMyObserverMode)
			{
				return;
			}

			// Shows the consumption cost as "/N"; the multiplier shows "x0" until
			// RecoveryFeverGage writes it.
			fever_textConsumptionpossibility.text = "/" + Character.user.table.fever.consumption;
			fever_textConsumption.text = "x" + 0;

			timeSpan = 0;
			// With checkTime at 1, RecoveryFeverGage refreshes the recovery value roughly once per
			// second.
			checkTime = 1;
		}

		private IEnumerator Start()
		{
			#region Hook

			if (m_Hook_Start != null)
			{
				m_Hook_Start.Call(this);
				yield break;
			}

			if (m_Fix_Start != null)
			{
				m_Fix_Start.Call(this);
			}

			#endregion

			// Polls once per frame, first until the gauge has picked up a skill and then until
			// that skill reports its setup as finished, because the fever id below is read from
			// it.
			while (gauge.skill == null)
			{
				yield return null;
			}

			while (gauge.skill.isSettingDone == false)
			{
				yield return null;
			}
			//Show or Hide
			if (gauge.skill.fever.id == CharacterBehaviour.ID.None)
			{
				gameObject.SetActive(false);
			}
			else
			{
				// Waits until the button is visible in the hierarchy before filling in the text
				// and icon.
				while (gameObject.activeInHierarchy == false)
				{
					yield return null;
				}
			}

			UpdateFeverText();
			UpdateIcon();
		}

		/// <summary>
		/// Raises the disable event.
		/// </summary>
		private void OnDisable()
		{
			#region Hook

			if (m_Hook_OnDisable != null)
			{
				m_Hook_OnDisable.Call(this);
				return;
			}

			if (m_Fix_OnDisable != null)
			{
				m_Fix_OnDisable.Call(this);
			}

			#endregion

			// Clearing the flag here means a button disabled while held does not leave the shared
			// press flag stuck on.
			_isPressed = false;
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update()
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

			// In observer mode everything below is skipped, so the popup, the recovery text and
			// the button state are not updated.
			if (Singleton<GameManager>.Instance.m_bMyObserverMode)
			{
				return;
			}
			// アクションゲージ加算
			this.ActionGageAdd();

			// フィーバーゲージ回復処理
			this.RecoveryFeverGage();

			if (button == null || Character.user == null || gauge.skill == null)
			{
				return;
			}

			// Fever counts as in progress while the match is Playing or in any mode other than the
			// main one. The bulldozer-moving fever overrides this and always counts as in
			// progress.
			var isProgress = Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.Playing ||
				GameModeHelper.isNotMainMode;
			isProgress = gauge.skill.fever.id == CharacterBehaviour.ID.FeverBulldozerMoving ? true : isProgress;

			//フィーバーが発動できる状態になったら
			if (gauge.skill.fever.canConsume)
			{
				if (!isAlarmActive)
				{
					//フィーバーのアラームを鳴らす
					Singleton<GameManager>.Instance.chatHandler.Send(Chat.Emotion.FEVER_ENABLE, true);
					isAlarmActive = true;
				}
			}
			//フィーバーが発動できなくなったら
			else if (isAlarmActive)
			{
				//フィーバーが発動できなくなったチャットボイスを鳴らす
				Singleton<GameManager>.Instance.chatHandler.Send(Chat.Emotion.FEVER_DISABLE, true);
				isAlarmActive = false;
			}

			// The button is enabled and the full marker shown only when all four conditions hold:
			// the match is in progress, the user's input allows fever, the skill can consume
			// fever, and the skill's behaviour check passes for the fever id.
			if (isProgress && Character.user.input.feverEnable &&
				gauge.skill.fever.canConsume &&
				gauge.skill.CanFBBehaviour(gauge.skill.fever.id)
			)
			{
				feverFull.SetActive(true);

				//フィーバー中中表示を有効にする
				if (button.interactable == false)
				{
					button.interactable = true;
				}
			}
			else
			{
				feverFull.SetActive(false);

				//フィーバー中表示を無効にする
				if (button.interactable)
				{
					button.interactable = false;
				}
			}
		}

		public void ResetFeverButton()
		{
			// gauge.ResetSkill re-reads the skill from Character.user, so the text and icon below
			// reflect the current user's fever.
			if (gauge != null)
			{
				gauge.ResetSkill();
			}

			UpdateFeverText();
			UpdateIcon();
		}

		/// <summary>
		/// フィーバーのテキスト更新処理.
		/// </summary>
		public void UpdateFeverText()
		{
			#region Hook

			if (m_Hook_UpdateFeverText != null)
			{
				m_Hook_UpdateFeverText.Call(this);
				return;
			}

			if (m_Fix_UpdateFeverText != null)
			{
				m_Fix_UpdateFeverText.Call(this);
			}

			#endregion

			// Looks up the skill row by the numeric fever id and shows its localized name. When no
			// row exists, the text keeps its previous value.
			SkillCommonTable.Row skillCommonTableRow = SkillCommonTable.Find_skill_id((int)gauge.skill.fever.id);
			if (skillCommonTableRow != null)
			{
				text.text = Localization.Localize(skillCommonTableRow.name_string_key);
			}
		}

		private int feverConsumptionCount
		{
			get
			{
				return _feverConsumptionCount;
			}
			set
			{
				// The label is rewritten only when the count changes, so the per-frame calls from
				// RecoveryFeverGage don't rebuild the string.
				if (_feverConsumptionCount != value)
				{
					fever_textConsumption.text = string.Format("x{0}", value);
				}
				_feverConsumptionCount = value;
			}
		}

		/// <summary>
		/// フィーバーゲージ回復処理.
		/// </summary>
		public void RecoveryFeverGage()
		{
			#region Hook

			if (m_Hook_RecoveryFeverGage != null)
			{
				m_Hook_RecoveryFeverGage.Call(this);
				return;
			}

			if (m_Fix_RecoveryFeverGage != null)
			{
				m_Fix_RecoveryFeverGage.Call(this);
			}

			#endregion

			this.timeSpan += UnityEngine.Time.deltaTime;
			// The check is strictly greater, so timeSpan must pass checkTime. It then restarts
			// from 0, dropping any overshoot.
			if (this.timeSpan > this.checkTime)
			{
				// "N0" formats the value with group separators and no decimals.
				this.fever_textRecoveryValue.text = Character.user.skill.fever.value.ToString("N0");
				this.timeSpan = 0;
			}

			// Counts how many fever uses the current gauge value covers. For example, a value of
			// 250 with a consumption of 100 gives 2 and the label "x2", while any value below 100
			// gives "x0".
			if (Character.user.skill.fever.value >= Character.user.table.fever.consumption)
			{
				var feverConsumptionCountF = (Character.user.skill.fever.value / Character.user.table.fever.consumption);
				var feverConsumptionCount = (int)feverConsumptionCountF;

				this.feverConsumptionCount = feverConsumptionCount;
			}
			else
			{
				this.feverConsumptionCount = 0;
			}
		}

		//アクションゲージ加算
		public void ActionGageAdd()
		{
			#region Hook

			if (m_Hook_ActionGageAdd != null)
			{
				m_Hook_ActionGageAdd.Call(this);
				return;
			}

			if (m_Fix_ActionGageAdd != null)
			{
				m_Fix_ActionGageAdd.Call(this);
			}

			#endregion

			if (this.singlefeveraniOn)
			{
				// Shows the gained action-gauge amount as "+N" and starts the popup. aniEndTime is
				// the local game time plus the length of the animator's current layer-0 state.
				this.feve_aniText.text = "+" + Character.user.skill.fever.feveractiongage.ToString("N0");
				this.fever_ani.gameObject.SetActive(true);
				this.aniEndTime = GameTime.local + this.fever_ani.GetCurrentAnimatorStateInfo(0).length;
				this.singlefeveraniOn = false;
			}
			else
			{
				// Without a new request, the popup object is hidden once EndAnimationDone reports
				// the end of its clip.
				if (EndAnimationDone())
				{
					this.fever_ani.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// アニメーションが終了したかどうか
		/// </summary>
		/// <returns><c>true</c> if this instance end animation done ; otherwise, <c>false</c>.</returns>
		bool EndAnimationDone()
		{
			#region Hook

			if (m_Hook_EndAnimationDone_1 != null)
			{
				// When a Hook is set, it decides the result: its first return value is converted
				// to bool.
				return Convert.ToBoolean(m_Hook_EndAnimationDone_1.Call(this)[0]);
			}

			if (m_Fix_EndAnimationDone_1 != null)
			{
				m_Fix_EndAnimationDone_1.Call(this);
			}

			#endregion

			// Returns true only when layer 0 is in the named popup state and at least 99% of the
			// way through it. Any other state counts as not done.
			if (fever_ani.GetCurrentAnimatorStateInfo(0).IsName("FeverValueAddNumCon_01"))
			{
				if (fever_ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.99f)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// アイコンの更新.
		/// </summary>
		public void UpdateIcon()
		{
			#region Hook

			if (m_Hook_UpdateIcon != null)
			{
				m_Hook_UpdateIcon.Call(this);
				return;
			}

			if (m_Fix_UpdateIcon != null)
			{
				m_Fix_UpdateIcon.Call(this);
			}

			#endregion

			// Loads skill_{id}.png for the user's fever id through the ResourceManager. If the
			// sprite is missing, the icon keeps its current image, and a null feverIcon is
			// skipped.
			Sprite sprite = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<Sprite>(string.Format("assets/fblobby/res/unpackedimages/skillIcon/skill_{0}.png", (int)Character.user.skill.fever.id));
			if (sprite == null)
			{
				return;
			}

			if (feverIcon != null)
			{
				feverIcon.sprite = sprite;
			}
		}

		/// <summary>
		/// Prefix of the per-character fever icon paths that GetIcon builds.
		/// </summary>
		private const string PATH = "Assets/FBGame/Res/UIResources/Fever_Icon/feverSkillIcon";

		/// <summary>
		/// フィーバーのアイコンを取得する
		/// </summary>
		/// <returns>The fever icon.</returns>
		/// <param name="character">Character.</param>
		public Sprite GetIcon(Character character)
		{
			#region Hook

			if (m_Hook_GetIcon != null)
			{
				return m_Hook_GetIcon.Call(this, character)[0] as Sprite;
			}

			if (m_Fix_GetIcon != null)
			{
				m_Fix_GetIcon.Call(this, character);
			}

			#endregion

			// The path is PATH plus "_", the lowercased character name and "_00.png"; for example,
			// a row named "Foo" gives ".../feverSkillIcon_foo_00.png". A character with no table
			// row uses the "_common_00.png" variant.
			string path = PATH;
			CharacterTable.Row row = CharacterTable.Find_characterid(character.table.fever.characterID);
			if (row != null)
			{
				path += "_" + row.name.ToLower() + "_00.png";
			}
			else
			{
				path += "_common_00.png";
			}

			// If the character-specific sprite fails to load, the common icon is tried, so null is
			// returned only when both loads fail.
			Sprite sprite = AssetBundleLoader.LoadSprite(path);
			if (sprite == null)
			{
				sprite = AssetBundleLoader.LoadSprite(PATH + "_common_00.png");
			}

			return sprite;
		}

		/// <summary>
		/// Clears the press and starts the ignore period that FixedUpdate ends.
		/// </summary>
		public static void SetInteractable()
		{
			#region Hook

			if (m_Hook_SetInteractable != null)
			{
				m_Hook_SetInteractable.Call();
				return;
			}

			if (m_Fix_SetInteractable != null)
			{
				m_Fix_SetInteractable.Call();
			}

			#endregion

			_isPressed = false;
			isIgnore = true;
		}

		private void FixedUpdate()
		{
			#region Hook

			if (m_Hook_FixedUpdate != null)
			{
				m_Hook_FixedUpdate.Call(this);
				return;
			}

			if (m_Fix_FixedUpdate != null)
			{
				m_Fix_FixedUpdate.Call(this);
			}

			#endregion

			// Runs each physics step while presses are ignored. The button stays disabled until
			// the gauge's skill has no fever skill for the user's current behaviour; then isIgnore
			// ends and the button is enabled again.
			if (isIgnore && gauge != null)
			{
				button.interactable = false;
				if (gauge.skill.HasFeverSkill(Character.user.state.behaviour) == false)
				{
					isIgnore = false;
					button.interactable = true;
				}
			}
		}

		private IEnumerator PendingReleasePressed()
		{
			#region Hook

			if (m_Hook_PendingReleasePressed != null)
			{
				m_Hook_PendingReleasePressed.Call(this);
				yield break;
			}

			if (m_Fix_PendingReleasePressed != null)
			{
				m_Fix_PendingReleasePressed.Call(this);
			}

			#endregion

			// Acts as a release timer: a press that gets no OnFeverUp within one second is
			// cleared.
			yield return new WaitForSeconds(1f);

			if (_isPressed)
			{
				_isPressed = false;
			}
		}

		/// <summary>
		/// Local game time of the last helper popup, used to show it at most once per
		/// Define.TIMER_HELPERFEVER.
		/// </summary>
		private float HelperTime = 0.0f;
		/// <summary>
		/// The running release coroutine, kept so that a new press or a release can stop it.
		/// </summary>
		private Coroutine _pendingRelease = null;
		public void OnFeverDown()
		{
			#region Hook

			if (m_Hook_OnFeverDown != null)
			{
				m_Hook_OnFeverDown.Call(this);
				return;
			}

			if (m_Fix_OnFeverDown != null)
			{
				m_Fix_OnFeverDown.Call(this);
			}

			#endregion

			if (isIgnore == false)
			{
				// Pressing the button while it is disabled shows the fever play helper, at most
				// once per Define.TIMER_HELPERFEVER of local game time.
				if (!button.interactable && (GameTime.local - HelperTime) > Define.TIMER_HELPERFEVER)
				{
					HelperTime = GameTime.local;
					Singleton<GameManager>.Instance.ui.plays.playHelper.Show(Character.user.charID, UIPlayHelper.Category.Fever, Character.user.table.fever.charBehavID);
				}
				_isPressed = true;
				// Stops any earlier timer so that the one-second release counts from this latest
				// press.
				if (_pendingRelease != null)
				{
					StopCoroutine(_pendingRelease);
				}
				_pendingRelease = StartCoroutine(PendingReleasePressed());
			}
		}

		public void OnFeverUp()
		{
			#region Hook

			if (m_Hook_OnFeverUp != null)
			{
				m_Hook_OnFeverUp.Call(this);
				return;
			}

			if (m_Fix_OnFeverUp != null)
			{
				m_Fix_OnFeverUp.Call(this);
			}

			#endregion

			if (isIgnore == false)
			{
				// Stops the pending timer so it cannot clear a later press.
				if (_pendingRelease != null)
				{
					StopCoroutine(_pendingRelease);
					_pendingRelease = null;
				}
				_isPressed = false;
			}
		}

		/// <summary>
		/// Initialize sets this to the most recently initialized button.
		/// </summary>
		public static UIFeverButton Instance = null;
	}
}
