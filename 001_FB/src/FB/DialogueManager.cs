/*
 * Holds the ordered list of tutorial dialogue sections and the sprite lookups that the dialogue
 * display uses. Awake chains each section's playID to the previous section's nextID and selects
 * the first section; Start builds name-keyed icon and popup dictionaries. StartDialogue opens the
 * dialogue display with a section's file and logs the start. The display calls
 * SetCurrentStructToNext when a file runs out, to learn whether another section follows.
 */
using LuaFramework;
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FB {
	public class DialogueManager : MonoBehaviour {
		Dictionary<string, Sprite> iconDict;
		Dictionary<string, Sprite> popupDict;

		[Header("Flag")]
		public bool isLocalizedText;

		[Header("Image")]
		[SerializeField] Sprite[] icons;
		[SerializeField] Sprite[] popups;
		public PointerSwing pointer1;
		public PointerSwing pointer2;
		public GameObject dm_scoreboard;

		[Header("Data")]
		[SerializeField] CharacterBehaviour.ID firstID;
		public DialogueStruct[] dialogueStruct;
		[HideInInspector]public DialogueStruct currentStruct;
		/// <summary>
		/// Index of the next section to log as finished; only SetCurrentStructToNext advances it,
		/// starting from 0.
		/// </summary>
		uint structIterator = 0;
		[Serializable]
		public struct DialogueStruct
		{
			/// <summary>
			/// Filled in Awake, not the inspector: section 0 plays firstID and each later section
			/// plays the previous section's nextID.
			/// </summary>
			[HideInInspector]public CharacterBehaviour.ID playID;
			public CharacterBehaviour.ID nextID;
			public int cutIndex;
			public TextAsset fileName;
		}

		[Header("Component")]
		[SerializeField] GameObject createdDialog;
		public TutorialManager tutorialManager;

		DateTime now_s;

		static LuaFunction m_Fix_Awake = null;
		static LuaFunction m_Hook_Awake = null;
		void Awake()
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

			// Needs at least one section, since dialogueStruct[0] is read below. Writes go through
			// the array index because DialogueStruct is a value type, so a copy would not keep
			// them.
			for (int i = 0; i < dialogueStruct.Length; i++)
			{
				if(i == 0)
				{
					dialogueStruct[0].playID = firstID;
				}
				else
				{
					dialogueStruct[i].playID = dialogueStruct[i-1].nextID;
				}
			}
			// currentStruct holds a copy, so later writes to the array elements do not reach it.
			currentStruct = dialogueStruct [0];
		}

		static LuaFunction m_Fix_Start = null;
		static LuaFunction m_Hook_Start = null;
		void Start()
		{
			if ( m_Hook_Start != null )
			{
				m_Hook_Start.Call(this);
				return;
			}
			if ( m_Fix_Start != null )
			{
				m_Fix_Start.Call(this);
			}

			if(createdDialog != null) createdDialog.SetActive(false);
			iconDict = new Dictionary<string, Sprite>();

			// Dictionary.Add throws on a repeated key, so sprite names must be unique within icons
			// and within popups.
			foreach(Sprite icon in icons)
			{
				if(icon != null)
				{
					iconDict.Add(icon.name, icon);
				}
			}

			popupDict = new Dictionary<string, Sprite> ();
			foreach (Sprite popup in popups) 
			{
				if (popup != null) 
				{
					popupDict.Add (popup.name, popup);
				}
			}
		}

		static LuaFunction m_Fix_HideControlButton = null;
		static LuaFunction m_Hook_HideControlButton = null;
		public void HideControlButton()
		{
			if ( m_Hook_HideControlButton != null )
			{
				m_Hook_HideControlButton.Call(this);
				return;
			}
			if ( m_Fix_HideControlButton != null )
			{
				m_Fix_HideControlButton.Call(this);
			}

			Singleton<GameManager>.Instance.ui.SetControlUI(false);
		}

		static LuaFunction m_Fix_ShowControlButton = null;
		static LuaFunction m_Hook_ShowControlButton = null;
		public void ShowControlButton()
		{
			if ( m_Hook_ShowControlButton != null )
			{
				m_Hook_ShowControlButton.Call(this);
				return;
			}
			if ( m_Fix_ShowControlButton != null )
			{
				m_Fix_ShowControlButton.Call(this);
			}

			Singleton<GameManager>.Instance.ui.SetControlUI(true);
		}

		static LuaFunction m_Fix_SetCurrentStructToNext = null;
		static LuaFunction m_Hook_SetCurrentStructToNext = null;
		public bool SetCurrentStructToNext()
		{
			if ( m_Hook_SetCurrentStructToNext != null )
			{
				return Convert.ToBoolean(m_Hook_SetCurrentStructToNext.Call(this)[0]);
			}
			if ( m_Fix_SetCurrentStructToNext != null )
			{
				m_Fix_SetCurrentStructToNext.Call(this);
			}

			// Logs the section at structIterator as finished, with the seconds since StartDialogue
			// recorded the begin time, then advances. With three sections, the first call logs 0
			// and selects 1 (true), the second logs 1 and selects 2 (true), and the third logs 2
			// and returns false, leaving section 2 current.
			if (dialogueStruct.Length > structIterator)
			{
				currentStruct = dialogueStruct [structIterator];

				InGameGuideRewardInterface.SendTutorialSysLog(
					PublicDataManager.instance.TutorialBeginLevel.ToString(),
					(DateTime.Now - PublicDataManager.instance.TutorialBeginTime).TotalSeconds.ToString(),
					UsersDataManager.instance.playUserData.level.ToString(),
					"1",
					currentStruct.fileName.name
				);
			}
				
			structIterator++;
			if (dialogueStruct.Length > structIterator)
			{
				currentStruct = dialogueStruct [structIterator];
				
				return true;
			}
			else
			{
				return false; 
			}
		}

		static LuaFunction m_Fix_StartDialogue = null;
		static LuaFunction m_Hook_StartDialogue = null;
		public void StartDialogue(TextAsset dialogueTextAsset)
		{
			if ( m_Hook_StartDialogue != null )
			{
				m_Hook_StartDialogue.Call(this,dialogueTextAsset);
				return;
			}
			if ( m_Fix_StartDialogue != null )
			{
				m_Fix_StartDialogue.Call(this,dialogueTextAsset);
			}
			
			// Initialize shows the first node immediately. The begin time and level are recorded
			// afterwards, and SetCurrentStructToNext reads them for its finish log.
			HideControlButton();
			createdDialog.SetActive(true);
			createdDialog.GetComponent<DialogueDisplay>().Initialize(Dialogue.LoadDialogue(dialogueTextAsset));

			now_s = DateTime.Now;
			PublicDataManager.instance.TutorialBeginTime = now_s;
			PublicDataManager.instance.TutorialBeginLevel = UsersDataManager.instance.playUserData.level;
			InGameGuideRewardInterface.SendTutorialSysLog(
				PublicDataManager.instance.TutorialBeginLevel.ToString(),
				"0",
				"endlv",
				"0",
				dialogueTextAsset.name
			);
		}

		static LuaFunction m_Fix_GetIcon = null;
		static LuaFunction m_Hook_GetIcon = null;
		public Sprite GetIcon(string iconName)
		{
			if ( m_Hook_GetIcon != null )
			{
				return m_Hook_GetIcon.Call(this,iconName)[0] as Sprite;
			}
			if ( m_Fix_GetIcon != null )
			{
				m_Fix_GetIcon.Call(this,iconName);
			}

			// Null, empty or unknown names give null.
			if(string.IsNullOrEmpty(iconName))
			{
				return null;
			}

			if(iconDict.ContainsKey(iconName))
			{
				return iconDict[iconName];
			}

			return null;
		}

		static LuaFunction m_Fix_GetPopup = null;
		static LuaFunction m_Hook_GetPopup = null;
		public Sprite GetPopup(string popupName)
		{
			if ( m_Hook_GetPopup != null )
			{
				return m_Hook_GetPopup.Call(this,popupName)[0] as Sprite;
			}
			if ( m_Fix_GetPopup != null )
			{
				m_Fix_GetPopup.Call(this,popupName);
			}

			// Same lookup as GetIcon over the popup sprites; the display hides its popup when this
			// returns null.
			if(string.IsNullOrEmpty(popupName))
			{
				return null;
			}

			if(popupDict.ContainsKey(popupName))
			{
				return popupDict[popupName];
			}

			return null;
		}
	}
}
