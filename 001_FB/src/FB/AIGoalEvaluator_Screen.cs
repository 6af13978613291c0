/*
 * Scores a screen for an AI player and, when chosen, launches a screen sub-goal. GetDesirability
 * scales CalculateDesirability by a per-character probability. CalculateDesirability picks a score
 * from the ancestor goal's player position and, through BasketScreenPlay or OffenceScreenPlay,
 * records in screenType which screen kind applies. AddGoal then reads screenType to choose between
 * AIGoalScreen and AIGoalOffenceScreen, so it relies on an evaluation having run first. Each
 * method first checks a static Lua hook, whose return value replaces the C# result; otherwise it
 * calls a Lua fix, if one is set, and then runs the C# body.
 */
using System;
using UnityEngine;
namespace FB
{
	internal class AIGoalEvaluator_Screen : AIGoalEvaluator
	{
		private enum ScreenType
		{
			BASKET,
			OFFENCE
		}
		private static LuaInterface.LuaFunction m_Hook_GetDesirability = null;
		private static LuaInterface.LuaFunction m_Fix_GetDesirability;
		private static LuaInterface.LuaFunction m_Hook_CalculateDesirability;
		private static LuaInterface.LuaFunction m_Fix_CalculateDesirability;
		private static LuaInterface.LuaFunction m_Hook_AddGoal;
		private static LuaInterface.LuaFunction m_Fix_AddGoal;
		private static LuaInterface.LuaFunction m_Hook_BasketScreenPlay;
		private static LuaInterface.LuaFunction m_Fix_BasketScreenPlay;
		private static LuaInterface.LuaFunction m_Hook_OffenceScreenPlay;
		private static LuaInterface.LuaFunction m_Fix_OffenceScreenPlay;
		private CourtMapInfo info;
		private Vector3 targetPosition;
		/// <summary>
		/// Starts as OFFENCE, so calling AddGoal before any evaluation adds an offence screen. Only
		/// BasketScreenPlay and a successful OffenceScreenPlay change it.
		/// </summary>
		private AIGoalEvaluator_Screen.ScreenType screenType = AIGoalEvaluator_Screen.ScreenType.OFFENCE;
		public AIGoalEvaluator_Screen(AIGoal ancestorGoal) : base(ancestorGoal, AICoreData.AIEvaluator.Screen)
		{
			this.defaultEvaluation = false;
		}
		[LuaInterface.NoToLua]
		public override double GetDesirability(Character character)
		{
			if (m_Hook_GetDesirability != null)
			{
				return Convert.ToDouble(m_Hook_GetDesirability.Call(new object[] { this, character })[0]);
			}
			if (m_Fix_GetDesirability != null)
			{
				m_Fix_GetDesirability.Call(new object[] { this, character });
			}
			// Scales the raw score by entry 15's prob as a percentage. For example, a raw 90 with
			// prob 50 gives 90 * 50 / 100 = 45.
			return this.CalculateDesirability(character) * character.GetComponent<AIControl>().aiCoreData.aiEvaluatorDesc[15].prob / 100.0;
		}
		protected override double CalculateDesirability(Character character)
		{
			if (m_Hook_CalculateDesirability != null)
			{
				return Convert.ToDouble(m_Hook_CalculateDesirability.Call(new object[] { this, character })[0]);
			}
			if (m_Fix_CalculateDesirability != null)
			{
				m_Fix_CalculateDesirability.Call(new object[] { this, character });
			}
			this.info = AIDataWarehouse.Instance.GetCourtMapByGamePosition(this.ancestorGoal.character.gamePosition);
			this.targetPosition = this.info.GetSuitablePosition(25u);
			bool flag = RandomEx.Percent(50f);
			// The position comes from the ancestor goal's player, while the center-area and
			// offence-position checks use the character argument. A PG gets 90 near the center or
			// the offence result elsewhere. SF and PF only try the offence screen, and every other
			// position scores 0.
			if (this.ancestorGoal.character.gamePosition == Character.GamePosition.PG)
			{
				if (AIControlUtil.IsCenterArea(character))
				{
					return (double)this.BasketScreenPlay();
				}
				return (double)this.OffenceScreenPlay(character);
			}
			else
			{
				if (this.ancestorGoal.character.gamePosition == Character.GamePosition.SF || this.ancestorGoal.character.gamePosition == Character.GamePosition.PF)
				{
					return (double)this.OffenceScreenPlay(character);
				}
				return 0.0;
			}
		}
		[LuaInterface.NoToLua]
		public override bool AddGoal()
		{
			if (m_Hook_AddGoal != null)
			{
				return Convert.ToBoolean(m_Hook_AddGoal.Call(new object[] { this })[0]);
			}
			if (m_Fix_AddGoal != null)
			{
				m_Fix_AddGoal.Call(new object[] { this });
			}
			if (this.screenType == AIGoalEvaluator_Screen.ScreenType.BASKET)
			{
				this.ancestorGoal.AddSubGoal(new AIGoalScreen(1f));
			}
			else
			{
				this.ancestorGoal.AddSubGoal(new AIGoalOffenceScreen());
			}
			this.lastEvaluationTime = Time.realtimeSinceStartup;
			return true;
		}
		private float BasketScreenPlay()
		{
			if (m_Hook_BasketScreenPlay != null)
			{
				return Convert.ToSingle(m_Hook_BasketScreenPlay.Call(new object[] { this })[0]);
			}
			if (m_Fix_BasketScreenPlay != null)
			{
				m_Fix_BasketScreenPlay.Call(new object[] { this });
			}
			this.screenType = AIGoalEvaluator_Screen.ScreenType.BASKET;
			return 90f;
		}
		private float OffenceScreenPlay(Character character)
		{
			if (m_Hook_OffenceScreenPlay != null)
			{
				return Convert.ToSingle(m_Hook_OffenceScreenPlay.Call(new object[] { this, character })[0]);
			}
			if (m_Fix_OffenceScreenPlay != null)
			{
				m_Fix_OffenceScreenPlay.Call(new object[] { this, character });
			}
			Vector3 vector = AIControlUtil.FindGoodOffencePosition(character);
			// Vector3.zero means no offence position was found. In that case the score drops to
			// 0.1 and screenType keeps whatever value it already had.
			if (vector != Vector3.zero)
			{
				this.screenType = AIGoalEvaluator_Screen.ScreenType.OFFENCE;
				return 80f;
			}
			return 0.1f;
		}
	}
}
