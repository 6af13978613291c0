/*
 * Drives a character with learned models. The constructor registers one DQNNet model per
 * subsystem, named from position code, subsystem and player count, builds an extractor for each
 * subsystem, and applies the config to handlers and extractors. UpdateAction switches the active
 * handler and, when an action is due, feeds that subsystem's features to its model and passes the
 * returned Q values to the handler.
 */
using FB.RLState;
using FB.RLActionHandler;
using FB.RLFeature;
using System.Collections.Generic;
using LitJson;
using LuaInterface;
using UnityEngine;

namespace FB
{
	public class RLInnerActionCharacter : RLActionCharacter
	{
		static Dictionary<Character.GamePosition, string> PositionDict = new Dictionary<Character.GamePosition, string>
		{	
			{ Character.GamePosition.SG, "33" },
			{ Character.GamePosition.PG, "5" },
			{ Character.GamePosition.SF, "14" },
			{ Character.GamePosition.C, "18" },	
			{ Character.GamePosition.PF, "13" }
		};

		public Dictionary<string, IExtractor> Extractors;

		public RLInnerActionCharacter(Character user, int playerCount, RLConfigItem config) : base(user, playerCount)
		{
			Extractors = new Dictionary<string, IExtractor>();
//			只对 attack defense freeball ballclear assist 操作
			foreach (string name in RLInnerActionCharacter.KEY_SYSTEM_NAMES)
			{
				if (name == "assist" && playerCount == 1) {
					continue;
				}

				// Two-player games share the three-player models, so an SG in attack with two
				// players loads 33_attack_3.
				int playerCntIdx = playerCount;
				if (playerCntIdx == 2) {
					playerCntIdx = 3;
				}

				string model_name = PositionDict[user.gamePosition] + "_" + name + "_" + playerCntIdx.ToString();
				DQNNet.Instance.InitNet(model_name);
			}

			Extractors["attack"] = new AttackExtractor(user, playerCount);
			Extractors["defense"] = new DefenseExtractor(user, playerCount);
			Extractors["freeball"] = new FreeballExtractor(user, playerCount);
			Extractors["ballclear"] = new BallclearExtractor(user, playerCount);
			Extractors["assist"] = new AssistExtractor(user, playerCount);

//			配置 每个batterhandler
			foreach (IRLActionHandler batter in HandlersMap.Values) {
				batter.config = config;
			}

//			配置 每个extractor
			foreach (string name in Extractors.Keys) {
				IExtractor extractor = Extractors[name];
				// Every extractor name must exist in ItemSubDict; both the RLConfigItem
				// constructor and ParseAIRL fill all five.
				extractor.GaussianMean = config.ItemSubDict[name].gaussianMean;
				extractor.GaussianError = config.ItemSubDict[name].gaussianError;
			}
		}

		static LuaFunction m_Hook_UpdateAction = null;
		static LuaFunction m_Fix_UpdateAction = null;

		public override void UpdateAction(string nowState, bool needAction)
		{
			if (m_Hook_UpdateAction != null) {
				m_Hook_UpdateAction.Call<RLInnerActionCharacter, string, bool>(this, nowState, needAction);
				return;
			}

			if (m_Fix_UpdateAction != null) {
				m_Fix_UpdateAction.Call<RLInnerActionCharacter, string, bool>(this, nowState, needAction);
			}

			// Accepts the text null that IRLStateManager.StateName reports when there is no state.
			if (nowState == "null") {
				nowState = null;
			}

			int playerCntIdx = PlayerCount;
			if (playerCntIdx == 2) {
				playerCntIdx = 3;
			}

//			如果此时状态不能stop一直做动作的话，在同一个状态中，将Action更新过滤掉
			if (nowState != null && nowState == this.NowState && needAction && this.HandlersMap[nowState].CannotStop) {
				needAction = false;
			}

			// A handler that acts immediately consumes this update, so the model is not queried.
			if (nowState != null && needAction && this.HandlersMap[nowState].TryImmeAction())
            {
                needAction = false;
            }

//			更新Handler
			if (nowState != this.NowState) {
				this.NowState = nowState;
				// Clear runs only on entry into a non-null state, not while staying in one.
				if (this.NowState != null) {
					this.HandlersMap[nowState].Clear();
				}
			}

			if (this.NowState != null && needAction) {
				string model_name = PositionDict[User.gamePosition] + "_" + nowState + "_" + playerCntIdx;
				// The handler's ActionCount sizes the query, and the returned values go back to
				// the same handler.
				float[] val_list = DQNNet.Instance.Query(model_name, Extractors[nowState].GetFeature(this.HandlersMap[nowState]), this.HandlersMap[NowState].ActionCount);
				this.HandlersMap[NowState].UpdateActionByQValue(val_list);
			}
		}
	}
}
