/*
 * Shows a broadcast banner for a standout player with their name, a localized stat line, a
 * position icon and a portrait. Initialize must run first, because it caches the portraits that
 * Show looks up by table id. Stop hides the panel and halts its animation, and aniEvent replays a
 * named animation state after a delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using LuaInterface;

namespace FB
{
public class UILeadingPlayer : MonoBehaviour 
    {
		private Animator animator;

        public Text nickName;
        public Text descriptionDetails;
        public Text descriptionPoints;
        public Text positionText;

        public Image positionImage;
        public Image portrait;

		/// <summary>
		/// Seconds aniEvent waits before replaying the requested animation state.
		/// </summary>
		[Header("Animation Fade Out Time")]
		public float time = 4.0f;
		public Color[] positionColorSet;

		/// <summary>
		/// Portrait sprites keyed by character table id, filled by Initialize and read by Show.
		/// </summary>
		private Dictionary<int, Sprite> spriteBundles = new Dictionary<int, Sprite>();

		void Awake()
		{
			animator = GetComponent<Animator>();
		}

		/// <summary>
		/// Starts hidden and loads each portrait once, skipping repeated ids. The file number is
		/// 1000 plus the table id, so id 5 loads Player_1005.png.
		/// </summary>
		public bool Initialize(List<Character> characters)
		{
			gameObject.SetActive(false);

			for( int i = 0; i < characters.Count; i++)
			{
				if(!spriteBundles.ContainsKey(characters[i].table.id))
				{
					spriteBundles.Add( characters[i].table.id, AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", 1000 + characters[i].table.id)));
				}
			}
			return true;
		}
		public void Show(GameAnalyzer.LeadPlayerData data)
		{
			// Nothing is shown for a null entry or outside the main game mode.
			if(data == null || GameModeHelper.isNotMainMode)
			{
				return;
			}


			gameObject.SetActive(true);
			nickName.text = data.character.nickName;
			string description = null;
			switch(data.pointType)
			{
			case GameAnalyzer.PointType.Score:    description = Localization.Localize("broadcasting_Point");   break;
			case GameAnalyzer.PointType.Rebound:  description = Localization.Localize("broadcasting_Rebound"); break;
			case GameAnalyzer.PointType.Steal:    description = Localization.Localize("broadcasting_Steal");   break;
			case GameAnalyzer.PointType.Block:    description = Localization.Localize("broadcasting_Block");   break;
			case GameAnalyzer.PointType.Assist:   description = Localization.Localize("broadcasting_Assist");  break;
			}
			// The localized text must contain a backslash followed by n and a {0} placeholder. For
			// example, with Points\n{0} PTS and 23 points, the details read Points and the points
			// read 23 PTS.
			descriptionDetails.text =  description.Substring(0, description.IndexOf("\\n"));
			descriptionPoints.text =  string.Format(description.Substring(description.IndexOf("{0}")), data.points);
			string positionPath = "Assets/FBGame/Res/UIResources/PositionIcons/position_C.png";
			switch(data.character.gamePosition)
			{
			case Character.GamePosition.C:  positionPath = "Assets/FBGame/Res/UIResources/PositionIcons/position_C.png"; break;
			case Character.GamePosition.PG: positionPath = "Assets/FBGame/Res/UIResources/PositionIcons/position_PG.png"; break;
			case Character.GamePosition.PF: positionPath = "Assets/FBGame/Res/UIResources/PositionIcons/position_PF.png"; break;
			case Character.GamePosition.SG: positionPath = "Assets/FBGame/Res/UIResources/PositionIcons/position_SG.png"; break;
			case Character.GamePosition.SF: positionPath = "Assets/FBGame/Res/UIResources/PositionIcons/position_SF.png"; break;
			}

			AssetBundleLoader.LoadSprite(positionPath, positionImage);

			// Throws if Initialize did not cache this character's table id.
			portrait.overrideSprite = spriteBundles[data.character.table.id];
		}

		public void Stop()
		{
			StopAllCoroutines ();
			if(animator != null)
			{
				animator.Stop();
			}
			gameObject.SetActive(false);
		}

		public void aniEvent( string aniNameStr)
		{
			// Cancels any pending delayed play, so only the latest request fires.
			StopAllCoroutines ();
			StartCoroutine(Animation(aniNameStr)); 
		}

		IEnumerator Animation( string aniNameStr)
		{
			yield return new WaitForSeconds( time );
			animator.Play( aniNameStr, 0, 0.0f );
		}

}
}
