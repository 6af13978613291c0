/*
 * Holds serializable bundles of scene UI references for the shared HUD and the in-play UI. Each
 * bundle has an Initialize that prepares its parts for the current game mode and reports success
 * as a bool.
 */
using UnityEngine;

namespace FB
{
    [System.Serializable]
    public class CommonUIController
    {
        public GameObject root;
        public UINotifyings notifies;
        public UIScoreText scoreText;
        public UIScoreboard scoreBoard;
        public PresentConditionManager presentCondition;
        public GameObject combinedButton;
        public UIBulletinBoard bulletinBoard;

        private static LuaInterface.LuaFunction m_Hook_Initialize = null;

		private static LuaInterface.LuaFunction m_Fix_Initialize;
		/// <summary>
		/// This returns the Lua hook's first result as a bool when a hook is set.
		/// </summary>
		public bool Initialize()
        {
        
            if(m_Hook_Initialize != null)
            {
                return System.Convert.ToBoolean(m_Hook_Initialize.Call( this )[0]);
            }
        
			if(m_Fix_Initialize != null)
			{
				m_Fix_Initialize.Call( this );
			}
			// In non-main, story or observer play, the present-condition UI and the combined
			// button are hidden instead of initialized.
			if (GameModeHelper.isNotMainMode || GameModeHelper.isStoryMode || Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                presentCondition.ui.gameObject.SetActive(false);
                combinedButton.SetActive(false);
            }
            else
            {
                presentCondition.ui.Initialze();
            }
            // The && short-circuits, so scoreText.Initialize is skipped when scoreBoard.Initialize
            // returns false.
            return scoreBoard.Initialize()
                && scoreText.Initialize();
        }
    }

    [System.Serializable]
    public class PlayUIController
    {
        public GameObject root;
        public UILeadingPlayer leadingPlayer;
        public UIControl controls;
        public UIChatView chatView;
        public UISkillName skillName;
        public UIPlayHelper playHelper;
        public GameObject buttonRoot;
        public GameObject antenna;
        public UIEmoticon emoticon;
        public UIStoryQuest storyQuest;
        public UIMentorActivation mentorActivation;
        public UICooldownTime cooldownTime;

        private static LuaInterface.LuaFunction m_Hook_Initialize_1 = null;

		private static LuaInterface.LuaFunction m_Fix_Initialize_1;
		public bool Initialize()
        {
        
            if(m_Hook_Initialize_1 != null)
            {
                return System.Convert.ToBoolean(m_Hook_Initialize_1.Call( this )[0]);
            }
        
			if(m_Fix_Initialize_1 != null)
			{
				m_Fix_Initialize_1.Call( this );
			}
			// The story quest panel is visible only in story mode. Without a hook, this Initialize
			// always reports true.
			storyQuest.gameObject.SetActive(GameModeHelper.isStoryMode);
            return true;
        }
    }
}
