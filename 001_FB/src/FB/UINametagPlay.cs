/*
 * Fills a player's floating name tag with the name, the position icon and a label coloured by
 * team. SetCharacter stores the character, and ResetNameTag applies it once, then ignores later
 * calls until isInitialized is set back to false.
 */
using UnityEngine;
using UnityEngine.UI;

using LuaInterface;

namespace FB
{
	public class UINametagPlay : MonoBehaviour
    {
        public Image positionImage;
        public Text nameText;
        public GameObject mentor;

		public Color home = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		public Color away = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
        Character character;
		bool _isInitialized;

		public bool isInitialized
		{
			set
			{
				_isInitialized = value;
			}
		}

        public void SetCharacter( Character _character)
        {
            character = _character;
        }

		public void ResetNameTag()
		{
			// Skips when no character is set or the tag is already filled.
			if (null == character || _isInitialized )
			{
				return;
			}

			// The centre icon is the fallback when the position matches no case.
			string positionPath = "Assets/FBGame/Res/UIResources/PositionIcons/position_C.png";
			switch(character.gamePosition)
			{
			case Character.GamePosition.C:  positionPath = "Assets/FBGame/Res/UIResources/PositionIcons/position_C.png"; break;
			case Character.GamePosition.PG: positionPath = "Assets/FBGame/Res/UIResources/PositionIcons/position_PG.png"; break;
			case Character.GamePosition.PF: positionPath = "Assets/FBGame/Res/UIResources/PositionIcons/position_PF.png"; break;
			case Character.GamePosition.SG: positionPath = "Assets/FBGame/Res/UIResources/PositionIcons/position_SG.png"; break;
			case Character.GamePosition.SF: positionPath = "Assets/FBGame/Res/UIResources/PositionIcons/position_SF.png"; break;
			}
			SetTextColor();
			AssetBundleLoader.LoadSprite(positionPath, positionImage);
			nameText.text = character.nickName;


			// Marks the tag as filled, so later calls do nothing.
			_isInitialized = true;
		}

		/// <summary>
		/// The home colour goes to the watched team: in observer mode that is the observed target's
		/// team, otherwise it is the local user's team.
		/// </summary>
		public void SetTextColor()
		{
			if( Singleton<GameManager>.Instance.m_bMyObserverMode )
			{
				if( Singleton<CharacterManager>.Instance.m_nObserverTargetTeam == character.team )
				{
					nameText.color = home;
				}
				else
				{
					nameText.color = away;
				}
			}
			else
			{
				if( Character.user.team == character.team )
				{
					nameText.color = home;
				}
				else
				{
					nameText.color = away;
				}
			}
		}
    }
}
