/*
 * Shows one player on the loading screen. SetData stores the player's CharacterInfo and fills the
 * portrait, name, position, rank and club-league images. UpdateProgress sets a target percentage
 * and a deadline, and Update eases the shown number toward it each frame. AI slots skip the easing
 * and show 100. Awake, Update and SetAI are guarded by Lua hook and fix pairs: a hook replaces the
 * body, and a fix runs before it.
 */
namespace FB
{
	using UnityEngine.UI;
	using System;
	using UnityEngine;
	using static FBLobby2Game;
	using LuaInterface;

	public class UILoadingCharacterSlot : MonoBehaviour
	{
		[HideInInspector]
		public int charID;

		[Header("Components")]
		public Image icon;
		public Text nameLabel;
		public Image rankIcon;
		public Image rankNum;
		public Image positionImage;
		public Image mentorPortrait;
		public Text txt_matchProcessLable;
		public GameObject ace;

		[Header("Rank")]
		public Image rankImage;
		public string	rankFilePath	= "Assets/FBShare/Images/Rank/";
		public string	rankFileNameFormat	= "Rank_{0}.png";
		public Text rankText;

		[Header("ClubLeauge")]
		public Image clubLeagueImage;
		public string	clubLeagueFilePath	= "Assets/FBShare/Images/ClubLeague/";
		public string	clubLeagueFileNameFormat	= "ClubLeague_{0}_{1}.png";


		[HideInInspector]
		public string userName;

		/// <summary>
		/// Both ends are inclusive, because UpdateProgress adds 1 to the exclusive integer upper
		/// bound.
		/// </summary>
		public int minAILoadingProgressNoise = 1;
		public int maxAILoadingProgressNoise = 10;

		/// <summary>
		/// When true, Update stops easing and UpdateProgress pins the label to 100.
		/// </summary>
		bool isAI;

		/// <summary>
		/// Both values are in percent: UpdateProgress sets the target, and Update eases the current
		/// value toward it.
		/// </summary>
		int targetProgress;
		int currentProgress;

		/// <summary>
		/// startTime stays 0 after Awake, so in Update t reduces to currentTime divided by
		/// targetTime.
		/// </summary>
		float startTime;
		float currentTime;
		float targetTime;

		const float DELAY_TIME = 5f;

		const string PORTRAIT_IMAGE_PATH = "assets/fbshare/images/halflength/inGame_toturial_{0}.png";

		CharacterTable.Row data;
		FBLobby2Game.CharacterInfo cmd;

		static LuaFunction m_Hook_Awake = null;
		static LuaFunction m_Fix_Awake;
		static LuaFunction m_Hook_Update;
		static LuaFunction m_Fix_Update;
		static LuaFunction m_Hook_SetAI;
		static LuaFunction m_Fix_SetAI;

		void Awake ()
		{
			if (m_Hook_Awake != null) {
				m_Hook_Awake.Call (new object[] { this });
				return;
			}
			if (m_Fix_Awake != null) {
				m_Fix_Awake.Call (new object[] { this });
			}

			startTime = 0;
			currentTime = startTime;
		}

		void Update ()
		{
			if (m_Hook_Update != null) {
				m_Hook_Update.Call (new object[] { this });
				return;
			}
			if (m_Fix_Update != null) {
				m_Fix_Update.Call (new object[] { this });
			}

			if (isAI) {
				return;
			}

			// Mathf.Lerp clamps t to the range 0 to 1, and the result is truncated to int each
			// frame. For example, current 0, target 60 and t 0.25 give 15. The label is written
			// without a percent sign, and only for values from 0 to 100.
			currentTime += Time.deltaTime;

			float t = (currentTime - startTime) / (targetTime - startTime);
			currentProgress = (int)Mathf.Lerp (currentProgress, targetProgress, t);

			if (currentProgress >= 0 && currentProgress <= 100) {
				txt_matchProcessLable.text = currentProgress.ToString ();
			}
		}

		public void SetAI (bool value)
		{
			if (m_Hook_SetAI != null) {
				m_Hook_SetAI.Call (new object[] { this, value });
				return;
			}
			if (m_Fix_SetAI != null) {
				m_Fix_SetAI.Call (new object[] { this, value });
			}

			// Unlike UpdateUI and UpdateProgress, this writes the label with a percent sign.
			if (value) {
				isAI = true;
				txt_matchProcessLable.text = 100 + "%";
			} else {
				isAI = false;
				txt_matchProcessLable.text = 0 + "%";
			}
		}

		/// <summary>
		/// cmd and data must be set before UpdateUI runs, since it reads both. The ace marker is
		/// only ever turned on here, never hidden.
		/// </summary>
		public void SetData (FBLobby2Game.CharacterInfo characterCreateCmd)
		{
			cmd = characterCreateCmd;

			data = CharacterTable.Find_id (((int)characterCreateCmd.model));
			userName = characterCreateCmd.nickName;
			if (cmd.ace == 1) {
				ace.SetActive (true);
			}
			UpdateUI ();
		}

		void UpdateUI ()
		{
			positionImage.sprite = AssetBundleLoader.LoadSprite (string.Format ("assets/fbshare/images/common/metalui/position_{0}.png", data.position.ToString ()));

			rankIcon.gameObject.SetActive (false);
			rankNum.gameObject.SetActive (false);
			// Here team0 means "on the same team as the local user", who is found by uid. Rank
			// icons appear only for teammates in 3v3 rank mode.
			bool team0 = FBLobby2Game.Instance.characters.Find ((FBLobby2Game.CharacterInfo x) => {
				return x.uid == UsersDataManager.instance.playUserData.uid;
			}).team == cmd.team;

			if (PublicGameData.is3v3RankMode == true && team0 == true) {
				rankIcon.gameObject.SetActive (true);
				rankNum.gameObject.SetActive (true);
				LuaUtil.ChangeRankIcon ((int)cmd.stage, rankIcon, rankNum);
			}

			// For example, data.id 7 loads inGame_toturial_1007.png.
			icon.sprite = AssetBundleLoader.LoadSprite (string.Format (PORTRAIT_IMAGE_PATH, 1000 + data.id));
			nameLabel.text = userName;

			// AI_ORIGINAL and AI_REMOTE slots are marked loaded at once. Every other type starts
			// at 0 and is eased by Update.
			if (cmd.type == FBLobby2Game.CharacterType.AI_ORIGINAL || cmd.type == FBLobby2Game.CharacterType.AI_REMOTE) {
				isAI = true;
				txt_matchProcessLable.text = "100";
			} else {
				isAI = false;
				txt_matchProcessLable.text = "0";
			}
			
			// 멘토 사진을 나타냄. 
			if (mentorPortrait != null) {		
				MentorTable.Row MentorRow = MentorTable.Find_rune_id(((int)cmd.mentoid));
				if(MentorRow != null){
					Sprite Mentor = AssetBundleLoader.LoadSprite(MentorRow.img_path);
					if(Mentor != null){
						mentorPortrait.sprite = Mentor;
					}
				}
			}
			
			// 랭크팀 표시
			if (rankImage != null) {
				rankImage.gameObject.SetActive (false);
				
				// For a teammate with a rank above 0, ranks 1 to 3 keep their own number, 4 to 49
				// map to 4, and 50 or more map to 5. For example, rank 37 loads Rank_4.png.
				if (team0 == true && 0 < cmd.player_rank) {
					uint characterInfoRank = cmd.player_rank;
					
					if( 50 <= cmd.player_rank ){
						characterInfoRank = 5;
					}
					// Rank 4 ~ 49
					else if (4 <= cmd.player_rank) {
						characterInfoRank = 4;
					}
					
					string pathName = string.Format (rankFilePath + rankFileNameFormat, characterInfoRank);
					if (! string.IsNullOrEmpty (pathName)) {
						Sprite rankSprite = AssetBundleLoader.LoadSprite (pathName);
						if (rankSprite != null) {
							rankImage.gameObject.SetActive (true);
							rankImage.sprite = rankSprite;
						}
					}
				}
			}
			
			
			// 랭크팀 숫자 표시
			if (rankText != null) {
				rankText.gameObject.SetActive (false);
				
				string rankNumber = null;
				
				// Rank 4 ~
				if (4 <= cmd.player_rank) {
					// There is no team check here, so any player ranked 4 or higher shows the
					// number, for example "37".
					rankNumber = cmd.player_rank.ToString ();
				}
				
				if (!string.IsNullOrEmpty (rankNumber)) {
					rankText.gameObject.SetActive (true);
					rankText.text = rankNumber;
				}
			}

			// 구단 리그 트로피 아이콘 표시
			if( clubLeagueImage != null )
			{
				clubLeagueImage.gameObject.SetActive( false );
				if( 0 < cmd.team_trophy )
				{
					// The hundreds part minus one picks the league enum member, and the last two
					// digits, zero-padded, are the stars. For example, 305 gives index 2 and "05",
					// so the file is ClubLeague_ followed by the third member's name and _05.png.
					// The index is clamped to the last enum member.
					uint league = ( cmd.team_trophy / 100 ) - 1;
					Array leagueArray = Enum.GetValues( typeof( Define.CLUBLEAGUE_RANK ) );
					league = (uint)Math.Min( league, leagueArray.Length - 1 );
					league = Math.Max( 0, league );
					string leagueText = leagueArray.GetValue( league ).ToString();

					uint star	 = cmd.team_trophy % 100;
					string starText  = star.ToString( "D2" );

					string pathName = string.Format( clubLeagueFilePath + clubLeagueFileNameFormat, leagueText, starText );
					if( !string.IsNullOrEmpty( pathName ) )
					{
						Sprite clubRankSprite = AssetBundleLoader.LoadSprite( pathName );
						if( clubRankSprite != null )
						{
							clubLeagueImage.gameObject.SetActive( true );
							clubLeagueImage.sprite = clubRankSprite;
						}
					}
				}
			}
		}

		/// <summary>
		/// AI slots show 100 and skip the rest. Otherwise each call pushes the easing deadline 5
		/// seconds past GameTime.local.
		/// </summary>
		public void UpdateProgress (LoadingState loadingState, int maxPlayerProgress = 100)
		{
			if (isAI) {
				txt_matchProcessLable.text = "100";
				return;
			}

			targetTime = GameTime.local + DELAY_TIME;

			if (loadingState != null) {
				if (loadingState.type == CharacterType.AI_ORIGINAL || 
					loadingState.type == CharacterType.AI_REMOTE ||
					loadingState.type == CharacterType.AI_TRAINING) {

					// Once the best human reaches 80, AI entries target 100 within 0 to 2 seconds.
					// Below that, the target is the best human progress plus noise, never lower
					// than the previous target, and clamped to 1 to 100. For example, 40 with
					// noise 1 to 10 gives 41 to 50.
					if (80 <= maxPlayerProgress) {
						targetProgress = 100;
						targetTime = GameTime.local + UnityEngine.Random.Range (0f, 2f);
					} else {
						// AI loading 보정값 
						targetProgress = Mathf.Max (maxPlayerProgress + UnityEngine.Random.Range (minAILoadingProgressNoise, maxAILoadingProgressNoise + 1), targetProgress);
						targetProgress = Mathf.Clamp (targetProgress, 1, 100);
					}
				} else {
					targetProgress = (int)loadingState.progress;
				}
			}
		}
	}
}
