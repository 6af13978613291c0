/*
 * An AI goal for marking an opponent. MakeSubGoal fills the goal with each type AIManager
 * registers for AIGoalMark, each built with its parameterless constructor. Stealable and Determine
 * judge whether a steal animation would reach the ball. Stealable checks that the attacker is in
 * reach and picks the animation from the current move input. It predicts the ball at that
 * animation's "ball_in" event and puts it into the character's local frame, and Determine tests it
 * against a capsule from the animation root to the hand. Stealable sets movingForward before
 * Determine reads it, so Determine depends on that order. Each method runs its Lua hook in its
 * place, or else runs the fix function first and then the C# body.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LuaInterface;
using UnityEngine;

namespace FB
{
    internal class AIGoalMark : AIGoal
    {
        private const float CAPSULE_RADIUS = 0.5f;
        /// <summary>
        /// Written by Stealable from the move input, read by Determine to choose the ball push
        /// direction.
        /// </summary>
        private bool movingForward;
        private bool steal;
        private static LuaFunction m_Hook_MakeSubGoal = null;
        private static LuaFunction m_Fix_MakeSubGoal;
        private static LuaFunction m_Hook_Stealable_1;
        private static LuaFunction m_Fix_Stealable_1;
        private static LuaFunction m_Hook_Determine;
        private static LuaFunction m_Fix_Determine;
        public AIGoalMark()
        {
            this.goalName = "AIGoalMark";
        }

        private bool Determine(Vector3 root, Vector3 hand, Vector3 ballPos, ref Vector3 ballVelocity)
        {
            LuaFunction function = m_Hook_Determine;
            if (function != null)
            {
                // A hook returns the steal verdict first and the ball velocity second.
                object[] objArray = function.Call(new object[] { this, root, hand, ballPos });
                ballVelocity = (Vector3)objArray[1];
                return Convert.ToBoolean(objArray[0]);
            }
            function = m_Fix_Determine;
            if (function != null)
            {
                function.Call(new object[] { this, root, hand, ballPos });
            }
            Character owner = Singleton<Ball>.Instance.owner;
            if (owner == null)
            {
                return false;
            }
            if (owner.team == base.character.team)
            {
                return false;
            }
            // Only these five ball-handling behaviours can have the ball taken.
            if (((owner.state.behaviour != CharacterBehaviour.ID.Dribble) && (owner.state.behaviour != CharacterBehaviour.ID.Keep)) && ((owner.state.behaviour != CharacterBehaviour.ID.Spinmove) && (owner.state.behaviour != CharacterBehaviour.ID.Crossover)) && (owner.state.behaviour != CharacterBehaviour.ID.Postup))
            {
                return false;
            }
            // Lifting the root to hand height makes the capsule level, so its height comes only
            // from the radius.
            root.y = hand.y;
            float distance = 0f;
            // Tests the ball against a capsule of radius 0.5 around the root-to-hand segment and
            // gets the ball's distance back.
            if (!Math3d.CapsulePointIntersectionWithCapsuleEndPoints(root, hand, 0.5f, ballPos, ref distance))
            {
                return false;
            }
            // Local push: 5 straight ahead when moving forward, otherwise 5 to the side along x
            // with 2 forward.
            Vector3 moveVec = this.movingForward ? new Vector3(0f, 0f, 5f) : new Vector3(-5f, 0f, 2f);
            moveVec = VectorEx.LocalToWorldVector(base.character.state.yaw, moveVec);
            // Vector3.Lerp clamps the factor distance / 0.5 to 0..1. For example, distance 0.25 gives half
            // the push, (0, 0, 2.5) when moving forward.
            ballVelocity = Vector3.Lerp(moveVec, Vector3.zero, (float)(distance / 0.5f));
            return true;
        }


        private bool Stealable()
        {
            LuaFunction function = m_Hook_Stealable_1;
            if (function != null)
            {
                return Convert.ToBoolean(function.Call(new object[] { this })[0]);
            }
            function = m_Fix_Stealable_1;
            if (function != null)
            {
                function.Call(new object[] { this });
            }
            Character attacker = Character.GetAttacker();
            if (attacker == null)
            {
                return false;
            }
            // Reach is the two radii plus 0.5. With radii of 0.4 each, an attacker beyond 1.3 flat
            // units cannot be stolen from.
            if (Vector3.Distance(base.character.position.YZero(), attacker.position.YZero()) > ((base.character.radius + attacker.radius) + 0.5f))
            {
                return false;
            }
            // A squared input length above 0.1, an input length of about 0.32, counts as moving
            // forward.
            this.movingForward = base.character.input.move.sqrMagnitude > 0.1f;
            string aniName = this.movingForward ? "steal_forward" : "steal";
            CharacterAnimation.Event evt = CharacterAnimation.Find(base.character.table.bodyShape, aniName).FindEvent("ball_in");
            // Predicts where the ball will be when the animation reaches its ball_in event, at the
            // current state time plus the event's offset.
            Vector3 vector = Singleton<Ball>.Instance.PredictPosition(base.character.state.time + evt.time, false);
            // Animation event positions are local to the character, so the predicted ball goes
            // into that frame before the test.
            vector = VectorEx.WorldToLocalPoint((Vector3)base.character.state.position, base.character.state.yaw, vector);
            Vector3 rootPosition = evt.rootPosition;
            Vector3 hand = rootPosition + evt.ballPosition;
            Vector3 zero = Vector3.zero;
            // Only the verdict is returned. The velocity written into zero stays in this method.
            return this.Determine(rootPosition, hand, vector, ref zero);
        }
        protected override void MakeSubGoal()
        {
            LuaFunction function = m_Hook_MakeSubGoal;
            if (function != null)
            {
                function.Call(new object[] { this });
                return;
            }
            function = m_Fix_MakeSubGoal;
            if (function != null)
            {
                function.Call(new object[] { this });
            }
            List<Type> aISubGoal = Singleton<AIManager>.Instance.GetAISubGoal(typeof(AIGoalMark));
            foreach (Type type in aISubGoal)
            {
                base.AddSubGoal((AIGoal)Activator.CreateInstance(type));
            }
        }
    }
}
