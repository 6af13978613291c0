/*
 * Lets an attacking character follow a missed shot with a tap dunk at the rim. CanBehaviour gates
 * the move on game state, ball state, timing against the ball's rim hit, and the distance checks
 * in CheckTabDunkDist. The process methods then fill the shared state with the "tabdunk" clip; in
 * single play they also roll the make chance from GetShootPercent and send ball requests.
 * Animation callbacks re-aim at the rim, mark the landing and, on the server, return the character
 * to CharacterMove. Each overridable method first consults static Lua functions: a set Hook
 * replaces the C# body, and a set Fix runs before it.
 */
using System;
using UnityEngine;
using static FB.MCU;

namespace FB
{
	public class TabDunk : CharacterBehaviour
	{
		/// <summary>
		/// Category key under which the inventory holds the tap dunk clip.
		/// </summary>
		string tabDunk = "tabdunk";
		/// <summary>
		/// When true, CanBehaviour skips the distance checks once the timing test has passed. This
		/// class never assigns it.
		/// </summary>
		public bool success;

		private static LuaInterface.LuaFunction m_Hook_Initialize;
		private static LuaInterface.LuaFunction m_Fix_Initialize;
		private static LuaInterface.LuaFunction m_Hook_CanBehaviour;
		private static LuaInterface.LuaFunction m_Fix_CanBehaviour;
		private static LuaInterface.LuaFunction m_Hook_CheckTabDunkDist;
		private static LuaInterface.LuaFunction m_Fix_CheckTabDunkDist;
		private static LuaInterface.LuaFunction m_Hook_GetShootPercent;
		private static LuaInterface.LuaFunction m_Fix_GetShootPercent;
		private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour;
		private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour;
		private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour;
		private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour;
		private static LuaInterface.LuaFunction m_Hook_GetRootAnimScale;
		private static LuaInterface.LuaFunction m_Fix_GetRootAnimScale;
		private static LuaInterface.LuaFunction m_Hook_OnCharacterCollision;
		private static LuaInterface.LuaFunction m_Fix_OnCharacterCollision;
		private static LuaInterface.LuaFunction m_Hook_OnAnimEvent;
		private static LuaInterface.LuaFunction m_Fix_OnAnimEvent;
		private static LuaInterface.LuaFunction m_Hook_OnAnimEnd;
		private static LuaInterface.LuaFunction m_Fix_OnAnimEnd;

		public override CharacterBehaviour.ID charBehavID
		{
			get { return CharacterBehaviour.ID.TabDunk; }
		}

		protected StatSetTable.Row reboundRow
		{
			get { return StatSetTable.rebound; }
		}

		protected StatSetTable.Row jumpRow
		{
			get { return StatSetTable.jump; }
		}

		/// <summary>
		/// Builds the animation inventory and returns true, unless a Lua hook supplies the result.
		/// </summary>
		public override bool Initialize ()
		{
			bool result = false;

			if (m_Hook_Initialize != null)
			{
				return Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);
			}
			if (m_Fix_Initialize != null)
			{
				m_Fix_Initialize.Call(this);
			}

			SetAnimationInventory();

			result = true;
			return result;
		}

		/// <summary>
		/// Builds the inventory once, or clears and rebuilds it when reset is true; otherwise the
		/// existing inventory is kept. The single category maps to the "dunk_tabdunk" clip.
		/// </summary>
		public override void SetAnimationInventory(bool reset = false)
		{
			if (animationInventory == null || reset)
			{
				if (animationInventory == null)
				{
					animationInventory = new AnimationInventory();
				}
				else
				{
					animationInventory.Reset();
				}

                //Animation name
                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, new string[] { tabDunk });
				
				//Dunk animation INSPECTOR_DATA
				animationInventory.AddItemToInventory(tabDunk, "dunk_tabdunk");
			}
		}

		/// <summary>
		/// The checks run in a fixed order, and the first failure returns false, with a debug note
		/// when DebugUI is on. The order is: attacking team, game not in ball clear, ball in a shot
		/// that has not gone in, within Define.RANGE_TAB_DUNK of the rim on the floor plane, a rim
		/// hit event in the ball animation, then timing and distance.
		/// </summary>
		public override bool CanBehaviour() //constraints to do TabDunk
		{
			if (m_Hook_CanBehaviour != null)
			{
				return Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
			}
			if (m_Fix_CanBehaviour != null)
			{
				m_Fix_CanBehaviour.Call(this);
			}
            //Attack Team인지 확인
            if (!character.IsAttackTeam())
            {
                if (DebugUI.isOn)
                    DebugUI.Text("TabDunk", "Isn't in attack team.");
                return false;
            }

			//GameState가 BallClear면 TabDunk안된다
			if (gameManager.state.behaviour == GameBehaviour.ID.BallClear)
			{
				if (DebugUI.isOn)
                    DebugUI.Text("TabDunk", "Current game state is ball clear.");
				return false;
			}
			
			//ball state가 shoot인지
			if (ball.state.behaviour != BallBehaviour.ID.SHOOT || ball.state.goalIn)
			{
				if (DebugUI.isOn)
                    DebugUI.Text("TabDunk", "ball state isn't shoot or it is goal in.");
				return false;
			}
			
			//림과의 distance가 tabdunk할수 있는 범위안에 들어왔는지
			float distanceToRim = Vector3.Distance(rim.position.YZero(), position.YZero());
			if (distanceToRim > Define.RANGE_TAB_DUNK)
			{
				if (DebugUI.isOn)
                    DebugUI.Text("TabDunk", string.Format("Distance({0}) is more than tab dunk range({1})", distanceToRim, Define.RANGE_TAB_DUNK));
				return false;
			}

            // The ball's current animation must contain a RimCollision event. Its last occurrence
            // marks when the ball comes off the rim.
            BallAnimation iEvt = BallAnimation.Find(ball.state.animation);
            if (iEvt == null || iEvt.FindEventLast("RimCollision") == null)
            {
                if (DebugUI.isOn)
                    DebugUI.Text("TabDunk", "There's no rim collision event of " + (iEvt != null ? iEvt.name : "null"));
                return false;
            }

			// Training can force success, which skips the timing and distance checks.
			if (TrainingManager.forceSkillAutoPlaySuccess)
			{
				return true;
			}
            
            // Absolute time of the rim hit. For example, a ball state time of 10.0 and an event at
            // 1.2 give 11.2.
            float ballDownTime = ball.state.time + iEvt.FindEventLast("RimCollision").time;

            //탭덩크 뛰는 시간이랑 ball time이랑 체크해서 강제로 success로 만들지 말지 판단함
            float startingTime = GameTime.local + animationInventory.ballInTime;
            // The dunk can only start if its ball-in moment is not before the rim hit. With the
            // current time at 10.5 and ballInTime at 0.5, the try lands at 11.0, which is earlier
            // than 11.2, so the check fails.
            if (startingTime < ballDownTime)
            {
                if (DebugUI.isOn)
                    DebugUI.Text("TabDunk", string.Format("Try Time({0}) is less than Rim collision event time({1})", startingTime, ballDownTime));
                return false;
            }

			//트라이 할려는 사람의 위치에서 볼이 떨어질 곳으로의 거리
            bool result = success ? true : CheckTabDunkDist(animationInventory.ballInTime);

            // The result is true when success is set; otherwise it comes from CheckTabDunkDist at
            // the inventory's ball-in offset.
            return result;
        }

        /*!
         * @brief 볼 타는 위치에서 볼 떨어지는 위치, 그리고 현재 캐릭터가 있는 위치에서 rim 까지의 거리로 덩크가 가능한 위치에 있는지 체크
         */
        protected bool CheckTabDunkDist(float ballInTime)
        {
            // Predicts where the ball will be when the hand reaches it. In order, it requires
            // enough height, reach within the rebound distance, the character within 2 of the rim,
            // the current ball within 1 of the character, and the predicted ball within 2 of the
            // rim.
            if (m_Hook_CheckTabDunkDist != null)
            {
                return Convert.ToBoolean(m_Hook_CheckTabDunkDist.Call(this, ballInTime)[0]);
            }
            if (m_Fix_CheckTabDunkDist != null)
            {
                m_Fix_CheckTabDunkDist.Call(this, ballInTime);
            }
            Vector3 ballOutPosition = ball.PredictPosition(GameTime.local + ballInTime);

            // A predicted ball below 1.5 on the y axis fails the height check.
            if (ballOutPosition.y < 1.5f)
            {
                if (DebugUI.isOn)
                    DebugUI.Text("TabDunk", "Ball height(y position) is less than 1.5f => " + ballOutPosition.y);
                return false;
            }

            Vector3 charPosition = character.transform.position;
            // This is a full 3D distance from the transform position, unlike the later checks,
            // which drop height.
            float charToBallOut = Vector3.Distance(ballOutPosition, charPosition);

            // The reach comes from the rebound distance stat, with no specific behaviour passed.
            float tabDunkRange = stat.GetReboundDistance(CharacterBehaviour.ID.None, true);//Rebound, Jump 수치 o

            //리버시 스킬을 얻은 캐릭터가 발동된 스킬일 경우, tab dunk range 15% 감소
            bool apply = false;
            // The reach shrinks by 15 percent when Rebound reports it is affected, so a range of
            // 3.0 becomes 2.55.
            tabDunkRange *= skill.GetFBBehaviour<FB.Rebound>().IsAffected(out apply) ? 0.85f : 1f;

            if (charToBallOut > tabDunkRange)
            {
                if (DebugUI.isOn)
                {
                    DebugUI.Text("TabDunk", string.Format("Tab Dunk range({0}) is less than distance({1}).", tabDunkRange, charToBallOut));
                }
                return false;
            }

            // The remaining three checks use floor-plane distances.
            float charToRim = Vector3.Distance(position.YZero(), rim.position.YZero());
            if (charToRim > 2f)
            {
                if (DebugUI.isOn)
                {
                    DebugUI.Text("TabDunk", string.Format("Character to rim({0}) is more than dunk dist to rim({1}).", charToRim, 2f));
                }
                return false;
            }

            // This compares against the ball's current position, not the predicted one.
            float charToBall = Vector3.Distance(position.YZero(), ball.position.YZero());
            if (charToBall > 1f)
            {
                if (DebugUI.isOn)
                {
                    DebugUI.Text("TabDunk", string.Format("Character To Ball({0}) is more than dist to ball({1}).", charToBall, 1f));
                }
                return false;
            }

            // The predicted ball must also be within 2 of the rim horizontally.
            float ballToRim = Vector3.Distance(ballOutPosition.YZero(), rim.position.YZero());
            if (ballToRim > 2f)
            {
                if (DebugUI.isOn)
                {
                    DebugUI.Text("TabDunk", string.Format("Ball To Rim({0}) is more than dist from ball to rim({1}).", ballToRim, 2f));
                }
                return false;
            }
            return true;
        }

        /*!
         * @brief pop up되는 shoot percent 확인 계산식
         */
        public virtual float GetShootPercent()
        {
            if (m_Hook_GetShootPercent != null)
            {
                return Convert.ToSingle(m_Hook_GetShootPercent.Call(this)[0]);
            }
            if (m_Fix_GetShootPercent != null)
            {
                m_Fix_GetShootPercent.Call(this);
            }
            // In training outside the SkillPlay state, the tap dunk reports 100 percent.
            if (GameModeHelper.isTraining && GameManager.Instance.trainingManager.trainingState != TrainingManager.State.SkillPlay)
            {
                return 100f;
            }

            // Mentor-applied probability and absolute bonuses for tap dunks feed the stat formula
            // for this behaviour.
            float tabdunkPrb = character.GetApplySpecificStat(MentorBehaviour.ID.TabdunkPrb);
            float tabdunkAbs = character.GetApplySpecificStat(MentorBehaviour.ID.TabdunkAbs);
            
            float result = stat.GetShootPercent(charBehavID, tabdunkPrb, tabdunkAbs);
            return result;
        }

        public override void ProcessSingleBehaviour() //Do TabDunk
        {
            if (m_Hook_ProcessSingleBehaviour != null)
            {
                m_Hook_ProcessSingleBehaviour.Call(this);
                return;
            }
            if (m_Fix_ProcessSingleBehaviour != null)
            {
                m_Fix_ProcessSingleBehaviour.Call(this);
            }
            // The clip's "ball_in" event time, made absolute, gives the predicted ball point that
            // the character turns to face.
            CharacterAnimation.Event ballInEvent = AnimEvent(animationInventory.name, "ball_in");
            float ballInTime = GameTime.local + ballInEvent.time;
            Vector3 ballInPosition = ball.PredictPosition(ballInTime);

            //Play Sound
            Voice.Type soundType;
            // The sound variant depends on whether the chosen clip name contains "twohand",
            // ignoring case.
            if (animationInventory.name.ToLower().Contains("twohand") == false)
            {
                soundType = Voice.Type.OneHanded;
            }
            else
            {
                soundType = Voice.Type.TwoHanded;
            }
            gameManager.npcController.mcu.PlaySound("Dunk", soundType);

            state.behaviour = charBehavID;
            state.turn = GameManager.Instance.state.turn;
            state.time = GameTime.local;
            state.yaw = (ballInPosition - position).Yaw();
            // The root scale is computed after the yaw is set, because GetRootAnimScale reads
            // state.yaw.
            Vector3 animScale = GetRootAnimScale();
            state.position = (Vec3)position;
            state.velocity = (Vec3)Vector3.zero;
            state.targetVelocity = (Vec3)Vector3.zero;
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.rootAnimScale = (Vec3)animScale;
            state.collision = false;
            state.lookTarget = 0;
            state.feverStyle = animationInventory.feverStyle;
			state.targetPosition = (Vec3)GetMoveStopPosition();
            NotifyStateChanged();

            // Make or miss is decided here with one roll against the shot percent. The outcome
            // also picks the ball's dunk animation.
            float shootPercent = GetShootPercent();
            bool isSuccessDunk = RandomEx.Percent(shootPercent);
            UIStatisticInfo.Text(animationInventory.name + "   ", shootPercent + ", ToRim : " + UIStatisticInfo.GetDistanceToRim(character));

            // Ball ownership is requested at the inventory's ball-in time and the shot at its
            // ball-out time, both as absolute times.
            ball.SendOwnBallRequest(charID, GameTime.local + animationInventory.ballInTime, charBehavID);
            BallAnimation b = BallAnimation.Find(BallBehaviour.Type.DUNK, character.stat.level, rim.position, isSuccessDunk, shootPercent);
            float ballOutTime = GameTime.local + animationInventory.ballOutTime;
            ball.SendShootRequest(charBehavID, BallBehaviour.Type.DUNK, charID, ballOutTime, b.name, isSuccessDunk, ballOutTime, stat.shootMarked, false, rim.position);

            //Let Fever UI know what exact timing to play the fever gauge increment SE
            if (GameModeHelper.isTraining && GameManager.Instance.trainingManager.trainingState == TrainingManager.State.SkillPlay)
            {
                if (state.feverStyle > 0 && isSuccessDunk == true)
                {
                    BallAnimation.Event goalInEvent = b.FindEvent("GoalIn");
                    if (goalInEvent != null)
                    {
                        // This timing is relative: the ball-out offset plus the GoalIn event time
                        // within the ball animation, with no current time added. For example, 0.8
                        // plus 0.4 gives 1.2.
                        float timmingForFeverSuccessUI = animationInventory.ballOutTime + goalInEvent.time;
                        GameManager.Instance.trainingManager.FeverStyleSuccess(state.feverStyle, timmingForFeverSuccessUI);
                    }
                }
            }
            // Reset comes last because every inventory value above is read before it.
            animationInventory.Reset();
        }


        public override void ProcessMultiBehaviour() //request to do TabDunk to server
        {
            if (m_Hook_ProcessMultiBehaviour != null)
            {
                m_Hook_ProcessMultiBehaviour.Call(this);
                return;
            }
            if (m_Fix_ProcessMultiBehaviour != null)
            {
                m_Fix_ProcessMultiBehaviour.Call(this);
            }
            // The multiplayer state keeps the current transform position, including height. It is
            // sent to the client channel first and only then notified locally. No shot roll or
            // ball request happens on this path.
            Vector3 lookAt = transform.position;

            Voice.Type soundType;
            if (animationInventory.name.ToLower().Contains("twohand") == false)
            {
                soundType = Voice.Type.OneHanded;
            }
            else
            {
                soundType = Voice.Type.TwoHanded;
            }
            gameManager.npcController.mcu.PlaySound("Dunk", soundType);

            state.behaviour = charBehavID;
            state.turn = GameManager.Instance.state.turn;
            state.time = GameTime.local;
            // The yaw must be set before GetRootAnimScale reads it below.
            state.yaw = animationInventory.CalcYaw(rim.position);
            state.position = (Vec3)lookAt;
            state.velocity = (Vec3)Vector3.zero;
            state.targetVelocity = (Vec3)Vector3.zero;
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.rootAnimScale = GetRootAnimScale();
            state.collision = false;
            state.lookTarget = 0;
            state.feverStyle = animationInventory.feverStyle;
            float animEnd = animationInventory.ballOutTime;

            // The ball-out offset, its absolute time and the shot start time are stored on the
            // character.
            character.m_fBallOutTime = animEnd;
            character.m_fRealBallOutTime = GameTime.local + animEnd;
			state.targetPosition = (Vec3)GetMoveStopPosition();

            character.m_fStartShootingTime = GameTime.local;

            Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);
            NotifyStateChanged();
            animationInventory.Reset();
        }

        public override Vec3 GetRootAnimScale()
        {
            if (m_Hook_GetRootAnimScale != null)
            {
                return m_Hook_GetRootAnimScale.Call(this)[0] as Vec3;
            }
            if (m_Fix_GetRootAnimScale != null)
            {
                m_Fix_GetRootAnimScale.Call(this);
            }
            // Reference scale passed to the inventory's in-air scaling toward the rim, which uses
            // the current state yaw.
            Vector3 stdScale = new Vector3(2.0f, 10.0f, 10.0f);
            Vector3 v3 = animationInventory.CalcScaleValueInAir(rim.position, state.yaw, stdScale, AnimationInventory.ScaleOption.XYZ);

            return (Vec3)v3;
        }

        public override void OnCharacterCollision(Character other)
        {
            if (m_Hook_OnCharacterCollision != null)
            {
                m_Hook_OnCharacterCollision.Call(this, other);
                return;
            }
            if (m_Fix_OnCharacterCollision != null)
            {
                m_Fix_OnCharacterCollision.Call(this, other);
            }
            // Only the server reacts. During a ceremony, the other character is sent to Fallback.
            if (server == false)
            {
                return;
            }
            if (IsDoingCeremony())
            {
                other.skill.ProcessFBTransition(ID.Fallback);
            }
        }

        public override void OnAnimEvent(string evt)
        {
            if (m_Hook_OnAnimEvent != null)
            {
                m_Hook_OnAnimEvent.Call(this, evt);
                return;
            }
            if (m_Fix_OnAnimEvent != null)
            {
                m_Fix_OnAnimEvent.Call(this, evt);
            }
            // At ball-in, the character is turned to face the rim again from its current position.
            if (evt == "ball_in")
            {
                float yaw = (rim.position - position).Yaw();
                state.yaw = yaw;
            }
            if (evt == "Reset")
            {
                // The "Reset" event marks the character as back on the ground.
                character.downToGround = true;
            }
        }

        public override void OnAnimEnd(string animEnd)
        {
            if (m_Hook_OnAnimEnd != null)
            {
                m_Hook_OnAnimEnd.Call(this, animEnd);
                return;
            }
            if (m_Fix_OnAnimEnd != null)
            {
                m_Fix_OnAnimEnd.Call(this, animEnd);
            }
            // Cancellation is cleared first, and a ceremony end can then take over. Clients play
            // the default end, while the server moves the character to CharacterMove.
            character.Cancellation = false;
            if (CeremonyOnAnimEnd())
            {
                return;
            }

            if (server == false)
            {
                DefaultAnimEnd(animEnd);
                return;
            }

            skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);
        }

    }
}
