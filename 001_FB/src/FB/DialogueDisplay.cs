/*
 * Drives a tutorial dialogue box. Each click, or each frame that Space is held, either finishes
 * the line being typed out or moves to the next node of the loaded Dialogue. It then rebuilds the
 * portraits, title, pointer, popup, reward panel, progress bars and text from that node. When the
 * node just left matches the current section's cut index, the box hides itself and hands control
 * to the TutorialManager until OnFinished restores it and shows the held node. When a dialogue
 * runs out of nodes, DialogueManager is asked for the next section; after the last one, a Lua
 * function is called and the screen fades to black before the tutorial UI exits.
 */
using LuaFramework;
using LuaInterface;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace FB {
	public class DialogueDisplay : MonoBehaviour {
		/// <summary>
		/// Format patterns that the character-reward branch of SetupUIElements turns into
		/// localization keys or an asset path; for example, a charBehavID of 7 gives the skill name
		/// key SKILLNAME7.
		/// </summary>
		const string POST_CHARACTER_NAME = "playername_{0}";
		const string POST_SKILL_NAME     = "SKILLNAME{0}";
		const string POST_SKILL_DESC     = "SKILLDESC{0}";
		const string PATH_SKILL_IMAGE    = "Assets/FBLobby/Res/UnpackedImages/SkillIcon/Skill_{0}.png";
		Dialogue dialogue;
		public GameObject entireScript;

		[Header("Portrait")]
		public Image[] nodeImages;
		public Animator portraitsAnimator;

		[Header("Popup")]
		public RectTransform nodePopup;
		public Color standImageColor;
		Animator popupAnimator;

		public Vector3 popupSize;
		public Vector3 rewardSize;

		public Text popupText;
		public GameObject rewardCoin;
		public GameObject rewardCharacter;
		public GameObject rewardExp;
		public GameObject rewardItem;
		public Image img_characterIcon;
		public Image img_characterposition;

		public Image img_feverSkill;
		public Text txt_feverName;
		public Text txt_feverDes;

		public Text txt_characterName;

		[Header("TextBox")]
		public GameObject speaker1;
		public GameObject speaker2;
		public Text nodeTitle;
		public Text nodeTitle2;
		public Text nodeText;
		public GameObject titleBackground;
		public GameObject chatarrowLeft;
		public GameObject chatarrowRight;

		public Vector3 right_offset;
		public Vector3 left_offset;
		public RectTransform script;
		public RectTransform m_next;

		/// <summary>
		/// The node on screen. It is also kept while the box is hidden at a cut, so OnFinished can
		/// show it.
		/// </summary>
		DNode currentNode;

		[Header("Script")]
		public DialogueManager dialogueManager;
		public DialogueAnimation dialogueAnimation;

		[Header("Particle")]
		public GameObject particleGroup;

		/// <summary>
		/// Objects toggled by nodes' nodeActiveObject lists; the cut path in OnPointClick
		/// deactivates each entry.
		/// </summary>
		List<GameObject> activeGameObjects = new List<GameObject>();
		[Header("Background")]
		public Image blackScreenImage;

		/// <summary>
		/// Captured in Awake from the inspector setup and restored when a node gives no title or
		/// text color.
		/// </summary>
		Color defaultTextColor;
		Color defaultTitleColor;

		TutorialManager tutorialManager;

		/// <summary>
		/// True when the current node has a nodeStep; set in OnPointClick and read by
		/// SetupUIElements to decide whether the popup shows a step reward.
		/// </summary>
		bool isStep;

		/// <summary>
		/// When the m_Hook_ function is set, the Lua call replaces the method body entirely. When
		/// only the m_Fix_ function is set, it runs first, its result is ignored, and the body
		/// still executes. Every method in both classes opens with this same pair.
		/// </summary>
		static LuaFunction m_Fix_Awake = null;
		static LuaFunction m_Hook_Awake = null;
		public void Awake()
		{
			if ( m_Hook_Awake != null )
			{
				m_Hook_Awake.Call(this);
				return;
			}
			if ( m_Fix_Awake != null )
			{
				m_Fix_Awake.Call(this);
			}

			// Awake caches the components and colors that OnPointClick and SetupUIElements read,
			// so it has to run before Initialize; dialogueManager must already be assigned because
			// its tutorialManager is copied here.
			dialogueAnimation = nodeText.GetComponent<DialogueAnimation>();
			defaultTitleColor = nodeTitle.color;
			defaultTextColor = nodeText.color;
			popupAnimator = nodePopup.GetComponent<Animator>();
			tutorialManager = dialogueManager.tutorialManager;
		}

		static LuaFunction m_Fix_Initialize = null;
		static LuaFunction m_Hook_Initialize = null;
		public void Initialize(Dialogue dialogue)
		{
			if ( m_Hook_Initialize != null )
			{
				m_Hook_Initialize.Call(this,dialogue);
				return;
			}
			if ( m_Fix_Initialize != null )
			{
				m_Fix_Initialize.Call(this,dialogue);
			}

			this.dialogue = dialogue;
			// Advances once right away, so the first node of the new dialogue shows without
			// waiting for input.
			OnPointClick();
		}

		/// <summary>
		/// Stays true for the length of the fade-out, so further clicks after the last node do not
		/// start a second exit.
		/// </summary>
		bool isCoroutineRunning = false;
		static LuaFunction m_Fix_Update = null;
		static LuaFunction m_Hook_Update = null;
		void Update()
		{
			if ( m_Hook_Update != null )
			{
				m_Hook_Update.Call(this);
				return;
			}
			if ( m_Fix_Update != null )
			{
				m_Fix_Update.Call(this);
			}

			
			// GetKey is true on every frame the key is held, so holding Space completes or
			// advances a node each frame.
			if ( Input.GetKey(KeyCode.Space) ) OnPointClick();
			
		}

		static LuaFunction m_Fix_OnPointClick = null;
		static LuaFunction m_Hook_OnPointClick = null;
		public void OnPointClick()
		{
			if ( m_Hook_OnPointClick != null )
			{
				m_Hook_OnPointClick.Call(this);
				return;
			}
			if ( m_Fix_OnPointClick != null )
			{
				m_Fix_OnPointClick.Call(this);
			}

			tutorialManager.tutorialSFXController.Play(tutorialManager.tutorialSFXController.audioSources.button, tutorialManager.tutorialSFXController.audioClips.buttonClick);
			nodeImages[0].transform.GetChild(0).gameObject.SetActive(false);
			nodeImages[1].transform.GetChild(0).gameObject.SetActive(false);
			// While a line is still being typed out, a click only stops the reveal coroutine and
			// shows the full text of the same node; the next click advances.
			if(dialogueAnimation.isStringBeingRevealed)
			{
				StopCoroutine(dialogueAnimation.displayCoroutine);
				dialogueAnimation.isStringBeingRevealed = false;
				dialogueAnimation.ShowIcon((currentNode == null));
				nodeText.text = currentNode.nodeText;
			}
			else
			{
				var prevNode = currentNode;
				// ProgressDialogue returns null once the loaded dialogue has no more nodes.
				currentNode = dialogue.ProgressDialogue();
				if(currentNode == null)
				{
					// A further section exists: StartDialogue loads its file and initializes the
					// DialogueDisplay on the manager's createdDialog object.
					if(dialogueManager.SetCurrentStructToNext())
					{
						dialogueManager.StartDialogue(dialogueManager.currentStruct.fileName);
					}
					else
					{
						// Last section finished: the Lua Game.SendFirstFight function is called
						// and the fade-out starts, once per fade.
						if (!isCoroutineRunning)
						{
							Util.CallMethod("Game", "SendFirstFight");
							StartCoroutine(ExitCoroutine());
						}
					}
				}
				else
				{
					isStep = currentNode.nodeStep != null ? true : false;

					// End Dialogue
					if (prevNode != null && dialogueManager.currentStruct.cutIndex == prevNode.nodeIndex)
					{
						// A cut index equal to the node just left pauses the section here. The new
						// node stays in currentNode, not yet localized, and the behaviour for the
						// section's playID takes over; OnFinished later localizes and shows that
						// node.
						dialogueAnimation.isStringBeingRevealed = false;
						tutorialManager.UpdateCurrentBehaviour(dialogueManager.currentStruct.playID);
						gameObject.SetActive(false);

						// Objects toggled by earlier nodes are switched off before control passes
						// to the tutorial behaviour.
						if (activeGameObjects.Count > 0)
						{
							for (int i = 0; i < activeGameObjects.Count; i++)
							{
								activeGameObjects[i].SetActive(false);
							}
						}
						
						return;
					}

					// Localize
					if(dialogueManager.isLocalizedText)
					{
						// Localization overwrites the node's strings in place, so it must run only
						// once per node; the cut path returns above this point and leaves it to
						// OnFinished.
						if (!string.IsNullOrEmpty(currentNode.nodeTitle))
						{
							currentNode.nodeTitle = Localization.Localize(currentNode.nodeTitle);
						}

						if (!string.IsNullOrEmpty(currentNode.nodeText))
						{
							currentNode.nodeText = Localization.Localize(currentNode.nodeText);
						}
					}

					// Setup
					SetupUIElements();
				}
			}
		}

		static LuaFunction m_Fix_ExitCoroutine = null;
		static LuaFunction m_Hook_ExitCoroutine = null;
		IEnumerator ExitCoroutine()
		{
			if ( m_Hook_ExitCoroutine != null )
			{
				m_Hook_ExitCoroutine.Call(this);
				yield break;
			}
			if ( m_Fix_ExitCoroutine != null )
			{
				m_Fix_ExitCoroutine.Call(this);
			}

			isCoroutineRunning = true;
			// Alpha climbs from 0 to 1 by adding fixedDeltaTime once per rendered frame, so the
			// fade lasts duration / fixedDeltaTime frames (1.0 / 0.02 = 50 frames) rather than a
			// fixed number of seconds.
			float duration = 1.0f;
			float elapsed = 0.0f;

			blackScreenImage.gameObject.SetActive(true);
			while (elapsed < duration)
			{
				elapsed += Time.fixedDeltaTime;
				blackScreenImage.color = new Color(0, 0, 0, elapsed / duration);
				yield return null;
			}

			// The tutorial UI exits only after the screen is fully black.
			tutorialManager.uiController.Exit();
			isCoroutineRunning = false;
		}

		static LuaFunction m_Fix_OnFinished = null;
		static LuaFunction m_Hook_OnFinished = null;
		public void OnFinished()
		{
			if ( m_Hook_OnFinished != null )
			{
				m_Hook_OnFinished.Call(this);
				return;
			}
			if ( m_Fix_OnFinished != null )
			{
				m_Fix_OnFinished.Call(this);
			}

			// Resume point after a cut. It reactivates the box, localizes the held node once,
			// stops the tracked reveal coroutine and displays the node.
			dialogueManager.HideControlButton();
			gameObject.SetActive(true);
			if(dialogueManager.isLocalizedText)
			{
				if(currentNode.nodeTitle != null) currentNode.nodeTitle = Localization.Localize(currentNode.nodeTitle);
				if(currentNode.nodeText != null) currentNode.nodeText = Localization.Localize(currentNode.nodeText);
			}
			StopCoroutine(dialogueAnimation.displayCoroutine);
			SetupUIElements();
		}

		/// <summary>
		/// Popup sprite of the previous node; its name is compared with the next node's popup so
		/// the sound is not replayed for the same popup.
		/// </summary>
		Sprite sprite;
		public Image img_step;
		public GameObject obj_reward;

		static LuaFunction m_Fix_SetupUIElements = null;
		static LuaFunction m_Hook_SetupUIElements = null;
		public void SetupUIElements()
		{
			if ( m_Hook_SetupUIElements != null )
			{
				m_Hook_SetupUIElements.Call(this);
				return;
			}
			if ( m_Fix_SetupUIElements != null )
			{
				m_Fix_SetupUIElements.Call(this);
			}

			bool isRight = false;
			// The match ignores case, so "right" or "RIGHT" also place the speaker on the right;
			// any other value, or null, means left.
			if(String.Compare(currentNode.nodePosition, "Right", true) == 0)
			{
				isRight = true;
			}
			portraitsAnimator.SetBool("IsRight", isRight);

			//SET PIC ACT 
			if(currentNode.nodePosition != null)
			{
				for (int i = 0; i < nodeImages.Length; ++i)
				{
					nodeImages [i].gameObject.SetActive (true);
				}
				// When the speaker is on the right, the left portrait (index 0) is tinted with
				// standImageColor and the right one stays white, and the reverse when the speaker
				// is on the left.
				nodeImages[0].color = isRight ? standImageColor : Color.white;
				nodeImages[0].GetComponentInChildren<Image>().color = nodeImages[0].color;
				nodeImages[1].color = isRight ? Color.white : standImageColor;
				nodeImages[1].GetComponentInChildren<Image>().color = nodeImages[1].color;
			}
			else
			{
				for (int i = 0; i < nodeImages.Length; ++i)
				{
					nodeImages [i].gameObject.SetActive (false);;
				}
			}

			if(titleBackground != null && isRight)
			{
				// Negating the whole scale mirrors the title background; checking the sign first
				// keeps consecutive nodes on the same side from flipping it back.
				if(titleBackground.transform.localScale.x > 0)
					titleBackground.transform.localScale *= -1;
			}
			else if(titleBackground.transform.localScale.x < 0)
				titleBackground.transform.localScale *= -1;

			//SET POINTER
			var setPointer = currentNode.nodeElement != null;
			// A node naming a UI element shows the pointer on it, shows the common UI and
			// scoreboard, and hides notifications. With no element, the pointer and that UI are
			// hidden and notifications are shown.
			if(setPointer)
			{
				tutorialManager.current.ShowPointer(currentNode.nodeElement, 250f, 15f);
			}
			else
			{
				tutorialManager.current.HidePointer();
			}

			//SET TITLE UI
			Singleton<GameManager>.Instance.ui.commons.root.SetActive(setPointer);
			Singleton<GameManager>.Instance.ui.commons.notifies.gameObject.SetActive(!setPointer);
			Singleton<GameManager>.Instance.ui.commons.scoreBoard.root.SetActive(setPointer);

			//SET POPUP
			var isSamePopUp = false;
			// Evaluated before sprite is replaced, so this tests the previous node's popup against
			// the current one.
			if(sprite != null && sprite.name == currentNode.nodePopup)
			{
				isSamePopUp = true;
			}
			// A null or unknown popup name yields null, which hides the popup.
			sprite = dialogueManager.GetPopup(currentNode.nodePopup);
			if(sprite == null)
			{
				nodePopup.gameObject.SetActive(false);
			}
			else
			{
				// Gift popups play the reward sound; other popups play the popup sound.
				if(currentNode.nodePopup.Contains("Gift"))
				{
					if(!isSamePopUp)
					{
						tutorialManager.tutorialSFXController.Play(tutorialManager.tutorialSFXController.audioSources.others, tutorialManager.tutorialSFXController.audioClips.rewards[1]);
					}
					nodePopup.localScale =  rewardSize;
				}
				else
				{
					if(!isSamePopUp)
					{
						tutorialManager.tutorialSFXController.Play(tutorialManager.tutorialSFXController.audioSources.popup, tutorialManager.tutorialSFXController.audioClips.popup);
					}
					nodePopup.localScale =  rewardSize;
				}

				nodePopup.gameObject.SetActive(true);
				img_step.sprite = sprite;

				int step;

				if(isStep)
				{
					// nodeStep must hold an integer string; int.Parse throws otherwise.
					step = int.Parse(currentNode.nodeStep);

					var data = InGameGuideRewardInterface.GetRewardByStep(step);
					// A step's reward is added only if it has not been received before, so
					// revisiting a step shows the popup without adding the reward again.
					bool isRewarding = !InGameGuideRewardInterface.IfReceiveRewardByStep(step);

					popupAnimator.SetTrigger("Pop");

					if(isRewarding)
					{
						InGameGuideRewardInterface.AddRewardByStep (step);
					}

					// The reward panel replaces the step image only when the step's first reward
					// has a non-zero value and the popup sprite is a Gift; only data[0] is shown.
					// All four reward objects are switched off first, so at most one type is
					// visible.
					if (data != null && data[0].RewardValue != 0 && sprite.name.Contains("Gift"))
					{
						rewardCoin.SetActive (false);
						rewardCharacter.SetActive (false);
						rewardExp.SetActive (false);
						rewardItem.SetActive (false);
						img_step.gameObject.SetActive (false);

						obj_reward.SetActive (true);

						if (data[0].RewardType == REWARDTYPE.COIN)
						{
							rewardCoin.SetActive (true);
							popupText.text = data[0].RewardValue.ToString ();
							if (!popupText.enabled)
							{
								popupText.enabled = true;
							}
						}
						else if (data[0].RewardType == REWARDTYPE.CHARACTER)
						{
							rewardCharacter.SetActive (true);
							CharacterData characterData = CharacterDataManager.instance.GetCharacterDataByID(data[0].RewardKey);
							// The head icon uses the skin entry with skinIndex 1 for this
							// character's ID.
							img_characterIcon.sprite = AssetBundleLoader.LoadSprite($"assets/fbshare/images/headicon/Player_{CharacterDataManager.skinList.Find((one) => {
								return one.playerID == characterData.characterID && one.skinIndex == 1;
							}).id}.png");
							img_characterposition.sprite = AssetBundleLoader.LoadSprite($"assets/fbshare/images/common/metalui/position_{characterData.position.ToLower()}.png");

							FeverTable.Row fever = FeverTable.Find_characterID(characterData.characterID);
							CharacterTable.Row player = CharacterTable.Find_characterid(characterData.characterID);

							txt_characterName.text = Localization.Localize(string.Format(POST_CHARACTER_NAME,player.characterid));
							img_feverSkill.sprite = AssetBundleLoader.LoadSprite(string.Format(PATH_SKILL_IMAGE,fever.charBehavID));
							txt_feverName.text = Localization.Localize(string.Format(POST_SKILL_NAME,fever.charBehavID));
							string temp = Localization.Localize(string.Format(POST_SKILL_DESC,fever.charBehavID));
							// Keeps the text after the first '*' and turns literal \n sequences
							// into line breaks. With no '*', IndexOf gives -1 and the whole string
							// is kept; "A*Hit\nTwice" becomes Hit and Twice on two lines.
							txt_feverDes.text = temp.Substring(temp.IndexOf('*')+1).Replace("\\n","\n");
						}
						else if (data[0].RewardType == REWARDTYPE.USEREXP)
						{
							rewardExp.SetActive (true);
						}
						else if (data[0].RewardType == REWARDTYPE.ITEM)
						{
							rewardItem.SetActive (true);
						}
					}
					else
					{
						img_step.gameObject.SetActive (true);
						obj_reward.SetActive (false);
					}
						
					// Particles are on for every step popup, whether or not a reward panel is
					// shown.
					if (!particleGroup.activeInHierarchy)
					{
						particleGroup.SetActive(true);
					}
				}
				else
				{
					// Popups without a step show the plain sprite, with no particles and no popup
					// text.
					img_step.gameObject.SetActive (true);
					obj_reward.SetActive (false);
					particleGroup.SetActive(false);
					popupText.enabled = false;
				}
			}

			if (!string.IsNullOrEmpty (currentNode.nodeProgress)) {
				float value = 0;
				// Convert.ToSingle parses with the current culture and throws on text that is not
				// a number.
				value = Convert.ToSingle(currentNode.nodeProgress);
				tutorialManager.uiController.progressBar.Progress (value);
			}

			if (!string.IsNullOrEmpty (currentNode.nodeLocation)) {
				float value = 0;
				value = Convert.ToSingle(currentNode.nodeLocation);
				tutorialManager.uiController.locator.Progress (value);
			}

			{
				// Both title Text components receive the same string.
				string s_tmp = currentNode.nodeTitle;
				this.nodeTitle2.text = s_tmp;
				this.nodeTitle.text = s_tmp;
			}

			if (currentNode.nodeTitleColor != null)
			{
				nodeTitle.color = GetColorByString(currentNode.nodeTitleColor);
			} 
			else 
			{
				nodeTitle.color = defaultTitleColor;
			}

			if (currentNode.nodePosition != null)
			{
				speaker1.SetActive(!isRight);
				speaker2.SetActive(isRight);
			} 
			else 
			{
				speaker1.SetActive(false);
				speaker2.SetActive(false);
			}	

			chatarrowRight.SetActive(!isRight);
			chatarrowLeft.SetActive(isRight);

			// Text box and next-button positions switch between two fixed layouts depending on the
			// speaker side.
			if(!isRight)
			{
				script.localPosition = new Vector3(-26.34f, -5f, -7f);
				m_next.localPosition = new Vector3 (172f, -56.94f, -7f);
			}
			else
			{
				script.localPosition = new Vector3(28.8f, -5f, -7f);
				m_next.localPosition = new Vector3 (232f, -56.94f, -7f);
			}

			if(currentNode.nodeText != null)
			{
				if (!entireScript.activeSelf)
				{
					entireScript.SetActive(true);
				}
				// The coroutine handle is stored so that a click or OnFinished can stop the
				// reveal; the flag makes the next click complete the line instead of advancing.
				dialogueAnimation.isStringBeingRevealed = true;
				dialogueAnimation.displayCoroutine = StartCoroutine(dialogueAnimation.DisplayString(currentNode.nodeText, currentNode == null));
			} 
			else if(entireScript != null)
			{
				// A node without text hides the whole text box.
				entireScript.SetActive(false);
			}
				
			if(currentNode.nodeTextColor != null)
			{
				nodeText.color = GetColorByString(currentNode.nodeTextColor);
			}
			else
			{
				nodeText.color = defaultTextColor;
			}

			if(currentNode.nodeActiveObject != null)
			{
				// Each listed name is looked up with GameObject.Find, which only finds active
				// objects. The object's active state is then flipped, and it is recorded so that
				// the cut path can switch it off.
				string[] objectNames = currentNode.nodeActiveObject;

				GameObject[] temp = new GameObject[objectNames.Length];

				for (int i = 0; i < temp.Length; i++)
				{
					temp[i] = GameObject.Find(objectNames[i]);
				}

				if (temp != null)
				{
					for (int i = 0; i < temp.Length; i++)
					{
						activeGameObjects.Add(temp[i]);
					
						temp[i].SetActive(!temp[i].activeSelf);
					}
				}
			}
		}

		static LuaFunction m_Fix_GetColorByString = null;
		static LuaFunction m_Hook_GetColorByString = null;
		/// <summary>
		/// Null or empty gives black; anything else must be hex text for HexToColor.
		/// </summary>
		private Color GetColorByString(string colorString)
		{
			if ( m_Hook_GetColorByString != null )
			{
				return (Color)m_Hook_GetColorByString.Call(this,colorString)[0];
			}
			if ( m_Fix_GetColorByString != null )
			{
				m_Fix_GetColorByString.Call(this,colorString);
			}

			if (string.IsNullOrEmpty(colorString))
			{
				return Color.black;
			}
			
			return HexToColor(colorString);
		}

		static LuaFunction m_Fix_HexToColor = null;
		static LuaFunction m_Hook_HexToColor = null;
		private Color HexToColor(string hex)
		{
			if ( m_Hook_HexToColor != null )
			{
				return (Color)m_Hook_HexToColor.Call(this,hex)[0];
			}
			if ( m_Fix_HexToColor != null )
			{
				m_Fix_HexToColor.Call(this,hex);
			}

			// Accepts RRGGBB or RRGGBBAA with an optional 0x or # prefix. For example, "#FF8000"
			// gives r 255, g 128, b 0 with alpha 255, and "FF800080" also sets alpha to 128. Fewer
			// than six digits make Substring throw.
			hex = hex.Replace ("0x", string.Empty);
			hex = hex.Replace ("#", string.Empty);

			var a = (byte)255;
			var r = byte.Parse (hex.Substring (0, 2), System.Globalization.NumberStyles.HexNumber);
			var g = byte.Parse (hex.Substring (2, 2), System.Globalization.NumberStyles.HexNumber);
			var b = byte.Parse (hex.Substring (4, 2), System.Globalization.NumberStyles.HexNumber);
		
			if (hex.Length == 8)
				a = byte.Parse (hex.Substring (6, 2), System.Globalization.NumberStyles.HexNumber);
		
			// Color32 converts implicitly to Color, dividing each byte by 255.
			return new Color32(r, g, b, a);
		}
	}
}
