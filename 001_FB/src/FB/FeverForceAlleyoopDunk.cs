/*
 * Fever force alley-oop dunk built on the OverdribbleAndDunk flow. It narrows when the move may
 * start and supplies its own two directional dunk clips, leaving the rest of the sequence to the
 * base class. The clip is chosen in SetAnimationCategory from the direction the base reports.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace FB
{
    public class FeverForceAlleyoopDunk : OverdribbleAndDunk
    {
        public List<Character> dependers;
        /// <summary>
        /// Must equal anim plus the lowercase direction name, since SetAnimationCategory builds the
        /// category string that way.
        /// </summary>
        private string[] _anim = { "fever_forcedunk_left", "fever_forcedunk_right" };
        public string anim = "fever_forcedunk_";

        /// <summary>
        /// A set Hook replaces the method; a set Fix runs before the C# body, which then continues.
        /// </summary>
        private static LuaFunction m_Hook_CanBehaviour = null;
        private static LuaFunction m_Fix_CanBehaviour;
        private static LuaFunction m_Hook_SetAnimationCategory;
        private static LuaFunction m_Fix_SetAnimationCategory;

        #region CharacterBehaviour functions

        public override CharacterBehaviour.ID charBehavID { get { return ID.FeverForceAlleyoopDunk; } }

        public override bool CanBehaviour()
        {
            if (m_Hook_CanBehaviour != null)
                return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(new object[] { this })[0]);
            if (m_Fix_CanBehaviour != null)
                m_Fix_CanBehaviour.Call(new object[] { this });

            if (!server) return false;

            if (!ball.IsOwner(character.charID)) return false;

            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear) return false;

            // 엔드라인이 2.3 밖에안됨
            float dist = Vector3.Distance(rim.position.YZero(), position.YZero());
            // Narrower than the layup: horizontal rim distance must be 0.5 to 2.0 and the stage
            // angle check uses 90, so a distance of 2.2 is already rejected.
            if (dist < 0.5f || dist > 2f) return false;

			if (Singleton<Stage>.Instance.Angle_limitation(position, 90f)) return false;

			return true;
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            if (animationInventory == null || reset)
            {
                if (animationInventory == null) animationInventory = new AnimationInventory();
                else animationInventory.Reset();

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default);

                for (int i = 0; i < _anim.Length; ++i)
                    animationInventory.AddItemToInventory(_anim[i], _anim[i], 0, 1);
            }
        }

        protected override void SetAnimationCategory()
        {
            if (m_Hook_SetAnimationCategory != null)
            {
                m_Hook_SetAnimationCategory.Call(new object[] { this });
                return;
            }
            if (m_Fix_SetAnimationCategory != null)
                m_Fix_SetAnimationCategory.Call(new object[] { this });

            if (animationInventory != null)
            {
                // If GetDirection prints as Left this selects fever_forcedunk_left; an empty
                // inventory name afterwards falls back to the first clip.
                animationInventory.SetCategory(anim + GetDirection().ToString().ToLower());
                if (string.IsNullOrEmpty(animationInventory.name)) animationClipName = _anim[0];
                else animationClipName = animationInventory.name;
            }
        }

        #endregion


    }
}
