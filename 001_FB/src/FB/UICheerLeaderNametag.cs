/*
 * Sets up a cheerleader's nameplate once: a club icon from the NPC table, the character's
 * nickname, and a home or away colour. SetPosition places the plate at a world position plus a
 * fixed offset. Initialize stores the character and calls SetElement, which in turn calls
 * SetNameColor. The private flag keeps SetElement from repeating until isInitialized is set false
 * from outside. Each method checks a Lua hook that replaces it and a Lua fix that runs first.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

namespace FB
{
	public class UICheerLeaderNametag : MonoBehaviour 
	{
		public Image icon;
		public Text nameText;

		public Color home = new Color(1f, 1f, 1f, 1f);
		public Color away = new Color(1f, 1f, 1f, 1f);
		
		public Vector3 position_offset = Vector3.zero;

		private Character character;
		
		private bool _isInitialized = false;
		public bool isInitialized { set{ _isInitialized = value; } }

		private static LuaFunction m_Hook_Initialize = null;
		private static LuaFunction m_Fix_Initialize;
		private static LuaFunction m_Hook_SetElement;
		private static LuaFunction m_Fix_SetElement;
		private static LuaFunction m_Hook_SetNameColor;
		private static LuaFunction m_Fix_SetNameColor;
		private static LuaFunction m_Hook_SetPosition;
		private static LuaFunction m_Fix_SetPosition;

		public void Initialize(Character character)
		{
			if (m_Hook_Initialize != null)
			{
				m_Hook_Initialize.Call(new object[] { this, character });
				return;
			}
			if (m_Fix_Initialize != null)
				m_Fix_Initialize.Call(new object[] { this, character });

			this.character = character;
			SetElement();
		}
		
		public void SetElement()
		{
			if (m_Hook_SetElement != null)
			{
				m_Hook_SetElement.Call(new object[] { this });
				return;
			}
			if (m_Fix_SetElement != null)
				m_Fix_SetElement.Call(new object[] { this });

			// Nothing changes when there is no character or once setup has run.
			if (character == null || _isInitialized)
				return;
			NPCListTable.Row row = NPCListTable.Find_NpcID((int)character.cheerLeaderID);
			// A missing NPC row returns before the flag is set, so a later call tries again.
			if (row == null)
				return;
			
			if (icon != null && !string.IsNullOrEmpty(row.ClubLeague))
			{
				// The icon path is built from the row's ClubLeague value, and only when that value
				// is non-empty and an icon Image is assigned.
				string path = "assets/fbshare/images/clubleague/" + row.ClubLeague + ".png";
				AssetBundleLoader.LoadSprite(path, icon);
			}
			
			nameText.text = character.nickName;
			
			SetNameColor();
			
			_isInitialized = true;
		}
		
		public void SetNameColor()
		{
			if (m_Hook_SetNameColor != null)
			{
				m_Hook_SetNameColor.Call(new object[] { this });
				return;
			}
			if (m_Fix_SetNameColor != null)
				m_Fix_SetNameColor.Call(new object[] { this });

			// Without a current user, the colour is left as it is.
			if (Character.user == null)
				return;
			
			// The viewer's team is the observed team in observer mode and the user's own team
			// otherwise. A match gives home; anything else gives away.
			if (Singleton<GameManager>.Instance.m_bMyObserverMode)
			{
				if (Singleton<CharacterManager>.Instance.m_nObserverTargetTeam == character.team)
					nameText.color = home;
				else
					nameText.color = away;
			} else {
				if (Character.user.team == character.team)
					nameText.color = home;
				else
					nameText.color = away;
			}
		}
		
		public void SetPosition(Vector3 location)
		{
			if (m_Hook_SetPosition != null)
			{
				m_Hook_SetPosition.Call(new object[] { this, location });
				return;
			}
			if (m_Fix_SetPosition != null)
				m_Fix_SetPosition.Call(new object[] { this, location });

			// position_offset is added in world space.
			transform.position = location + position_offset;
		}
	}
}
