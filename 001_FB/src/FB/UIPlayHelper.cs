/*
 * Pops up a helper character with a speech bubble and an optional face for the player's own
 * actions, then hides them after Define.TIMER_HELPERHIDE seconds. Show picks the dialogue row from
 * HelperDataTable by category and condition.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using LuaInterface;


namespace FB
{
	public class UIPlayHelper : MonoBehaviour 
	{
		/// <summary>
		/// The integer values are the category keys passed to HelperDataTable.
		/// </summary>
		public enum Category
		{
			Shoot = 0,
			Rebound,
			Steal,
			Block,
			Fever,
			ShootCanCel
		}

		[SerializeField] Image character;
		[SerializeField] Image bubble;
		[SerializeField] Text  dialogue;
		[Header("Face Option")]
		[SerializeField] Image faceImage;
		[SerializeField] Sprite[] faceSprites;


		void Awake()
		{
			character.gameObject.SetActive(false);
			bubble.gameObject.SetActive(false);
			faceImage.gameObject.SetActive(false);
		}

		public void Show(uint charID, Category category, int condition)
		{
			if(!gameObject.activeInHierarchy)
			{
				return;
			}
			// In observer mode the event must belong to the observed character, otherwise to the
			// local user. Replays, a disabled helper setting or a mode other than the main one
			// also suppress it.
			if( Singleton<GameManager>.Instance.m_bMyObserverMode )
			{
				Character cha = Character.GetByID( Singleton<CharacterManager>.Instance.m_uObserverTargetID );
				if( null != cha)
				{
					if ( cha.charID != charID || ReplayManager.isReplayingMode || false == GlobalConfigureManager.SET_PLAY_HELPER || GameModeHelper.isNotMainMode)
					{
						return;
					}
				}
			}
			else
			{
				if( Character.user.charID != charID || ReplayManager.isReplayingMode || false == GlobalConfigureManager.SET_PLAY_HELPER || GameModeHelper.isNotMainMode)
				{
					return;
				}
			}


			HelperDataTable.Row row = HelperDataTable.FindAll_category( (int)category ).Find( x => x.Condition == condition);
			if(null == row)
			{
				return;
			}
			faceImage.gameObject.SetActive(true);

			if(category == Category.Fever)
			{
				faceImage.gameObject.SetActive(false);
			}else
			{
				// The hundreds digit of condition picks the face: 150 hides it, 215 uses the first
				// sprite and 320 the second. Other values keep the face visible with its current
				// sprite.
				switch( condition / 100)	
				{
				case 1: faceImage.gameObject.SetActive(false); break;
				case 2: faceImage.sprite = faceSprites[0]; break;
				case 3: faceImage.sprite = faceSprites[1]; break;
				}
			}
			dialogue.text	= Localization.Localize(row.dialogue_key);

			character.gameObject.SetActive(true);
			bubble.gameObject.SetActive(true);

			// Restarting the timer lets a new message stay for the full duration.
			StopAllCoroutines();
			StartCoroutine( Hide(Define.TIMER_HELPERHIDE));
		}

		IEnumerator Hide(float duration)
		{
			yield return new WaitForSeconds(duration);
			character.gameObject.SetActive(false);
			bubble.gameObject.SetActive(false);
			faceImage.gameObject.SetActive(false);
		}
	}
}
