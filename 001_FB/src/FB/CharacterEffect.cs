/*
 * Extends EffectSystem for a single character: effect roots resolve to that character's bones, a
 * one-shot isIgnore flag can swallow the next Play, and two delayed overhead effects run through
 * coroutines. StartMark and StartWideOpen share one affectionCoroutine slot, so starting either
 * stops whichever of them is still pending. Each method is guarded by a pair of static Lua
 * functions, where a set hook replaces the method and a set fix runs before it.
 */
using System.Collections;
using UnityEngine;
using System;

namespace FB
{
    public class CharacterEffect : EffectSystem
    {
        static LuaInterface.LuaFunction m_Fix_Awake = null;
        static LuaInterface.LuaFunction m_Hook_Awake = null;

        protected override void Awake()
        {
            if (m_Hook_Awake != null)
            {
                m_Hook_Awake.Call(new object[] { this });
                return;
            }
            if (m_Fix_Awake != null)
            {
                m_Fix_Awake.Call(new object[] { this });
            }
            // base.Awake runs before character is cached; GetTransform reads character, so effects
            // with a root can't be placed until Awake has run.
            base.Awake();
            character = GetComponent<Character>();
        }

        static LuaInterface.LuaFunction m_Hook_Initialize = null;
        static LuaInterface.LuaFunction m_Fix_Initialize = null;

        /// <summary>
        /// Returns true without calling the base Initialize; a set hook's first return value
        /// decides the result instead.
        /// </summary>
        public override bool Initialize()
        {
            if (m_Hook_Initialize != null)
            {
                return Convert.ToBoolean(m_Hook_Initialize.Call(new object[] { this })[0]);
            }
            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(new object[] { this });
            }
            return true;
        }

        static LuaInterface.LuaFunction m_Hook_Play = null;
		static LuaInterface.LuaFunction m_Fix_Play = null;

		public override GameObject Play(string name)
		{
			if (m_Hook_Play != null)
			{
				return m_Hook_Play.Call(new object[] { this, name })[0] as GameObject;
			}
			if (m_Fix_Play != null)
			{
				m_Fix_Play.Call(new object[] { this, name });
			}
			// isIgnore skips only one call: it is reset here and null is returned, so callers of
			// Play must accept null; a hook result that is not a GameObject also comes back as
			// null.
			if (isIgnore)
			{
				isIgnore = false;
				return null;
			}
			return base.Play(name);
		}

		/// <summary>
		/// Default and Ground both resolve to the character's root transform; any root not listed
		/// yields null.
		/// </summary>
		protected override Transform GetTransform(FBEffect.Root root)
		{
			Transform result = null;
			switch (root)
			{
			case FBEffect.Root.Default:
				result = character.transform;
				break;
			case FBEffect.Root.Ground:
				result = character.transform;
				break;
			case FBEffect.Root.Head:
				result = character.headBone;
				break;
			case FBEffect.Root.Spine2:
				result = character.spine2;
				break;
			case FBEffect.Root.LThigh:
				result = character.lThigh;
				break;
			case FBEffect.Root.LCalf:
				result = character.lCalf;
				break;
			case FBEffect.Root.RThigh:
				result = character.rThigh;
				break;
			case FBEffect.Root.RCalf:
				result = character.rCalf;
				break;
			case FBEffect.Root.Ball:
				result = character.ballBone;
				break;
			case FBEffect.Root.RHand:
				result = character.rHand;
				break;
			case FBEffect.Root.LClavicle:
				result = character.lClavicle;
				break;
			case FBEffect.Root.RClavicle:
				result = character.rClavicle;
				break;
			case FBEffect.Root.LUpperArm:
				result = character.lUpperArm;
				break;
			case FBEffect.Root.RUpperArm:
				result = character.rUpperArm;
				break;
			case FBEffect.Root.Pelvis:
				result = character.Pelvis;
				break;
			}
			return result;
		}

		private Character character;
		/// <summary>
		/// Holds the latest mark or wide-open coroutine so the next StartMark or StartWideOpen can
		/// stop it.
		/// </summary>
		private Coroutine affectionCoroutine;
		public bool isIgnore = false;

		static LuaInterface.LuaFunction m_Hook_StartMark = null;
		static LuaInterface.LuaFunction m_Fix_StartMark = null;

		public void StartMark(float delay)
		{
			if (m_Hook_StartMark != null)
			{
				m_Hook_StartMark.Call(new object[] { this, delay });
				return;
			}
			if (m_Fix_StartMark != null)
			{
				m_Fix_StartMark.Call(new object[] { this, delay });
			}
			// Stopping first means only the most recent delay takes effect: StartMark(1) then
			// StartMark(2) at once plays the mark once, two seconds after the second call.
			if (affectionCoroutine != null)
			{
				StopCoroutine(affectionCoroutine);
			}
			affectionCoroutine = StartCoroutine(MarkCoroutine(delay));
		}

		const string MARK_FILE_NAME = "uiState_Mark";
		static LuaInterface.LuaFunction m_Hook_MarkCoroutine = null;
		static LuaInterface.LuaFunction m_Fix_MarkCoroutine = null;

		IEnumerator MarkCoroutine(float delay)
		{
			// The hook runs when the coroutine is first stepped, which is when StartCoroutine
			// starts it, and then ends it before the wait.
			if (m_Hook_MarkCoroutine != null)
			{
				m_Hook_MarkCoroutine.Call(new object[] { this, delay });
				yield break;
			}
			if (m_Fix_MarkCoroutine != null)
			{
				m_Fix_MarkCoroutine.Call(new object[] { this, delay });
			}
			yield return new WaitForSeconds(delay);
			Play(MARK_FILE_NAME);
			// The shown number comes from the ball's passiveSkillId with 20000 removed from ids at
			// or above it: 20015 shows 15, while 15 stays 15. Nothing is set if the bundle lacks
			// the mark entry or it has no MarkEffect.
			if (effectBundle.ContainsKey(MARK_FILE_NAME))
			{
				MarkEffect markEffect = effectBundle[MARK_FILE_NAME].GetComponent<MarkEffect>();
				if (markEffect != null)
				{
					uint skillId = Singleton<Ball>.Instance.passiveSkillId;
					uint number = skillId >= 20000u ? skillId - 20000u : skillId;
					markEffect.SetNumberImage(number);
				}
			}
		}

		const string WIDE_OPEN_FILE_NAME = "uiState_wideopen";
		static LuaInterface.LuaFunction m_Hook_StartWideOpen = null;
		static LuaInterface.LuaFunction m_Fix_StartWideOpen = null;

		public void StartWideOpen(float delay)
		{
			if (m_Hook_StartWideOpen != null)
			{
				m_Hook_StartWideOpen.Call(new object[] { this, delay });
				return;
			}
			if (m_Fix_StartWideOpen != null)
			{
				m_Fix_StartWideOpen.Call(new object[] { this, delay });
			}
			if (affectionCoroutine != null)
			{
				StopCoroutine(affectionCoroutine);
			}
			affectionCoroutine = StartCoroutine(WideOpenCoroutine(delay));
		}

		static LuaInterface.LuaFunction m_Hook_WideOpenCoroutine = null;
		static LuaInterface.LuaFunction m_Fix_WideOpenCoroutine = null;

		IEnumerator WideOpenCoroutine(float delay)
		{
			if (m_Hook_WideOpenCoroutine != null)
			{
				m_Hook_WideOpenCoroutine.Call(new object[] { this, delay });
				yield break;
			}
			if (m_Fix_WideOpenCoroutine != null)
			{
				m_Fix_WideOpenCoroutine.Call(new object[] { this, delay });
			}
			yield return new WaitForSeconds(delay);
			Play(WIDE_OPEN_FILE_NAME);
		}
	} // class CharacterEffect
} // namespace FB
