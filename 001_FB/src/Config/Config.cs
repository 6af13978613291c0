 namespace Config
{
		#pragma warning disable

		#region GameMain
		/// <summary>
		/// The values are explicit and have gaps: 28, 38, 40 and 103 name nothing. Also, 41 to 46
		/// come after 104, so the source order does not follow the numeric order.
		/// </summary>
		public enum RewardType
		{
			None = 0,
			Coin = 1,
			Character = 2,
			Skin = 3,
			Rune = 4,
			Box = 5,
			Cash = 6,
			Coach = 7,
			CoachFrag = 8,
			Horn = 9,
			ChallengeCoin = 10,
			NameCard = 11,
			Active = 12,
			ExpBook = 13,
			DoubleExp = 14,
			DoubleCoin = 15,
			ExperienceCard = 16,
			Gift = 17,
			TrainBook = 18,
			PlayerFrag = 19,
			SkinFrag = 20,
			Skill = 21,
			FinishTrain = 22,
			TrainBookFrag = 23,
			CoachPage = 24,
			RewardRoll = 25,
			UserExp = 26,
			CharacterExp = 27,
			HeadFrame = 29,
			Head = 30,
			GameCoin = 31,
			SkillPoint = 32,
			Title = 33,
			CrestPiece = 34,
			skillcard = 35,
			skillfrag = 36,
			Achivement = 37,
			SelectRewards = 39,
			Item = 98,
			RechargeCard = 99,
			ZenvalorReward1 = 100,
			ZenvalorReward2 = 101,
			ZenvalorReward3 = 102,
			ActivityItem = 104,
	        BenefitIntegral = 41,
	        RegionModal = 42,
	        PotentialTicket = 43,
			SkillBook = 44,
	        Clubscore = 45,
			ObserverGift = 46,
		}

		#endregion

		#region User

		#endregion

		#region Comment
		/// <summary>
		/// Numbering starts at 1, so default(TitleGroupID) is 0 and has no name. The same holds for
		/// the two TrainMode enums.
		/// </summary>
		public enum TitleGroupID
		{
			acitivity=1,
			other=2,
		}
		#endregion
		#region Shop

		#endregion
		#region Activity
		#endregion
		#region GameMode
		#endregion

		#region TrainMode
		public enum TrainingType
		{
			_1v1 = 1,
			_2v2 = 2,
			_3v3 = 3,
		}
		public enum TrainingDifficulty
		{
			easy = 1,
			middle = 2,
			hard = 3,
		}
		#endregion

		#region Character
		/// <summary>
		/// With implicit numbering, SF is 0 and PF is 4. Inserting or reordering members changes
		/// the int value of every later member.
		/// </summary>
		public enum CharacterPosition
		{
			SF,
			C,
			PG,
			SG,
			PF,
		}
		public enum CharacterActivityType
		{
			normal,
			login,
			level20,
			firstCharge,
		}
		#endregion

		#region Coach
		/// <summary>
		/// Read from the coach table as an int; no value is named in the code.
		/// </summary>
		public enum CoachCategory
		{
			None = 0,
		}
		/// <summary>
		/// As in CoachCategory, only None = 0 is named, so casting any other int gives an unnamed
		/// value.
		/// </summary>
		public enum CoachCondition
		{
			None = 0,
		}
		#endregion

		#region Chat
		#endregion
		#region Skill
		#endregion
		#region Lottery
		#endregion
		#pragma warning restore
		
}
