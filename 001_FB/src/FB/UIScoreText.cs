/*
 * Flashes a score-state banner, such as leading or chasing, with an optional point-difference
 * number when a basket is scored. Initialize must run once first to index every sprite under the
 * score text folder by name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using LuaInterface;

namespace FB
{
public class UIScoreText : MonoBehaviour 
    {
		const string ROOT_PATH = "assets/fbgame/res/uiresources/scoretext";

		public Image image;
		public Image number;
		public Image number2;
		Animator    animator;

		[Header("Number")]
		public Sprite[] numberSprites;
		Dictionary<string, Sprite> scoreSpriteBundle = new Dictionary<string, Sprite>();
		public bool Initialize()
		{

			Sprite[] sprites = AssetBundleLoader.LoadAllAsset<Sprite>(ROOT_PATH);
			for( int i = 0; i < sprites.Length; i++)
			{
				// Sprite names must be unique and Initialize called only once, since Add throws on
				// a repeated key.
				scoreSpriteBundle.Add( sprites[i].name, sprites[i] ); 
			}
			

			return true;
		}

		void Awake()
		{
			animator = GetComponent<Animator>();
		}

		/// <summary>
		/// Each enable starts with all parts hidden and the animator off until Show runs.
		/// </summary>
		void OnEnable()
		{
			image.gameObject.SetActive(false);
			number.gameObject.SetActive(false);
			number2.gameObject.SetActive(false);
			animator.enabled = false;
		}


		public void Show(Character _shooterCharacter, GameAnalyzer.ScoreState _scoreState, int _scoreDiff)
		{

			if(GameModeHelper.isNotMainMode)
			{
				return;
			}
			if( _shooterCharacter == null)
			{
				return;
			}

			// Team 0 is home. The key is the state name plus a suffix, so Leading for team 1 looks
			// up Leading_Away.
			string TAG = "_Away";
			if(0 == _shooterCharacter.team)
			{
				TAG = "_Home";
			}

			string scoreStateStr = string.Empty;
			scoreStateStr = _scoreState.ToString() + TAG;

			image.overrideSprite = scoreSpriteBundle[scoreStateStr];
			image.gameObject.SetActive(true);

			if(null == animator)
			{
				animator = GetComponent<Animator>();
			}
			animator.enabled = true;
			if( _scoreState == GameAnalyzer.ScoreState.Chasing || _scoreState == GameAnalyzer.ScoreState.Leading)
			{
				// number equals to _scoreDiff
				bool isTenNumber = _scoreDiff > 9;
				// Gaps up to 9 use one digit. Larger gaps use two digits capped at 99, so 23 shows
				// 2 and 3, and 150 shows 9 and 9.
				if( false == isTenNumber)
				{
					number.sprite  = numberSprites[_scoreDiff >= 9 ? 9 : _scoreDiff ];
					number.gameObject.SetActive(true);
					animator.Play("ScoreNumberAnimation", 0, 0.0f);
				}else
				{
					_scoreDiff = _scoreDiff >= 99 ? 99: _scoreDiff;
					number.sprite  = numberSprites[_scoreDiff / 10 ];
					number.gameObject.SetActive(true);
					number2.sprite  = numberSprites[_scoreDiff % 10 ];
					number2.gameObject.SetActive(true);
					animator.Play("ScoreNumber2Animation", 0, 0.0f);
				}

			}else{
				animator.Play("ScoreTextAnimation", 0, 0.0f);
			}
			
		}
	}
}
