/*
 * Keeps one action handler per subsystem name and produces key sets from whichever handler
 * NowState selects. The base UpdateAction overloads only run their Lua hooks, so setting NowState
 * is left to overrides. Throughout, a non-null hook replaces a method's body, while a non-null fix
 * runs before it.
 */
using System.Collections.Generic;
using UnityEngine;
using FB;
using FB.RLActionHandler;
using LitJson;
using LuaInterface;

namespace FB
{
	public class RLActionCharacter 
	{
		public Dictionary<string, IRLActionHandler> HandlersMap;
		public string NowState { get; set; }
		/// <summary>
		/// The five names that key HandlersMap and the subsystem entries of RLConfigItem.
		/// </summary>
		public static string[] KEY_SYSTEM_NAMES = new string[]{"attack", "defense", "freeball", "ballclear", "assist"};
		public Character User;
		public int PlayerCount{ get; set; }

		public RLActionCharacter(Character user, int playerCount)
		{
			User = user;
			PlayerCount = playerCount;

			HandlersMap = new Dictionary<string, IRLActionHandler>(); 
			// Every handler shares the same character and player count.
			HandlersMap["attack"] = new RLAttackHandler(User, PlayerCount);
			HandlersMap["defense"] = new RLDefenseHandler(User, PlayerCount);
			HandlersMap["freeball"] = new RLFreeballHandler(User, PlayerCount);
			HandlersMap["ballclear"] = new RLBallclearHandler(User, PlayerCount);
			HandlersMap["assist"] = new RLAssistHandler(User, PlayerCount);
		}

		static LuaFunction m_Hook_UpdateAction = null;
		static LuaFunction m_Fix_UpdateAction = null;

		public virtual void UpdateAction(JsonData json_data)
		{
			if (m_Hook_UpdateAction != null) {
				m_Hook_UpdateAction.Call<RLActionCharacter, LitJson.JsonData>(this, json_data);
				return;
			}

			if (m_Fix_UpdateAction != null) {
				m_Fix_UpdateAction.Call<RLActionCharacter, LitJson.JsonData>(this, json_data);
			}
		}

		static LuaFunction m_Hook_UpdateAction_1 = null;
		static LuaFunction m_Fix_UpdateAction_1 = null;

		public virtual void UpdateAction(string nowState, bool needAction)
		{
			if (m_Hook_UpdateAction_1 != null) {
				m_Hook_UpdateAction_1.Call<RLActionCharacter, string, bool>(this, nowState, needAction);
				return;
			}

			if (m_Fix_UpdateAction_1 != null) {
				m_Fix_UpdateAction_1.Call<RLActionCharacter, string, bool>(this, nowState, needAction);
			}
		}

		static LuaFunction m_Hook_GetNextKeySet = null;
		static LuaFunction m_Fix_GetNextKeySet = null;

		public RLKeySet GetNextKeySet(float timeElapse)
		{
			if (m_Hook_GetNextKeySet != null) {
				return m_Hook_GetNextKeySet.Call<RLActionCharacter, float>(this, timeElapse)[0] as RLKeySet;
			}

			if (m_Fix_GetNextKeySet != null) {
				m_Fix_GetNextKeySet.Call<RLActionCharacter, float>(this, timeElapse);
			}

			// With no state the result is an empty key set; a NowState outside the five names
			// would throw KeyNotFoundException.
			if (NowState == null) {
				return new RLKeySet();
			} 
			return HandlersMap[NowState].GetNextKeySet(timeElapse);
		}
		static LuaFunction m_Hook_GetDirection = null;
		static LuaFunction m_Fix_GetDirection = null;

		public Vector2 GetDirection(RLKeySet now)
		{
			if (m_Hook_GetDirection != null) {
				return (Vector2)m_Hook_GetDirection.Call<RLActionCharacter, RLKeySet>(this, now)[0];
			}

			if (m_Fix_GetDirection != null) {
				m_Fix_GetDirection.Call<RLActionCharacter, RLKeySet>(this, now);
			}

			// The key set's Z becomes the vector's y component, so X 1 and Z -1 give (1, -1).
			float x = now.X;
			float z = now.Z;
			return new Vector2(x, z);
		}
			
		private Vector2 prev_vector = new Vector2(0, 0);
	}
}
