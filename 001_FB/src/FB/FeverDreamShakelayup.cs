/*
 * Runs a fever dream-shake layup for a ball carrier close to the rim. CanBehaviour gates it on
 * server authority, ball ownership, game phase, rim distance and a stage angle check. Either
 * process method then turns the character toward the rim, picks the left or right clip from the
 * rim's side, fills the shared state and broadcasts it. The single-player path also chooses a
 * near-layup ball animation and sends a shot request timed from the animation inventory, while the
 * multiplayer path pushes the state at once and blocks input for the clip length. OnAnimEnd hands
 * the server character to dribbling or moving.
 */
using UnityEngine;
using LuaInterface;


namespace FB
{
    public class FeverDreamShakelayup : CharacterBehaviour
    {
        /// <summary>
        /// Override for the shot percent in ProcessSingleBehaviour: Fail forces 0, Success forces
        /// 100, None keeps the computed value.
        /// </summary>
        public enum Cheat
        {
            None,
            Fail,
            Success,
        }
        public Cheat cheat = Cheat.None;

        private string fevername;
        /// <summary>
        /// Clip names, each registered as its own inventory category and item; both process methods
        /// select one with these same strings, so they must stay in step.
        /// </summary>
        private string[] _anim = { "dreamshakelayup_left", "dreamshakelayup_right" };

        /// <summary>
        /// Optional Lua functions, one Hook and one Fix per method: a set Hook replaces the C# body
        /// and its first return value becomes the result, while a set Fix runs first and the C#
        /// body then continues.
        /// </summary>
        private static LuaFunction m_Hook_Initialize = null;
        private static LuaFunction m_Fix_Initialize;
        private static LuaFunction m_Hook_GetRootAnimScale;
        private static LuaFunction m_Fix_GetRootAnimScale;
        private static LuaFunction m_Hook_CanBehaviour;
        private static LuaFunction m_Fix_CanBehaviour;
        private static LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaFunction m_Fix_ProcessSingleBehaviour;
        private static LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaFunction m_Fix_ProcessMultiBehaviour;
        private static LuaFunction m_Hook_OnAnimEnd;
        private static LuaFunction m_Fix_OnAnimEnd;

        public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.FeverDreamShakelayup; } }

        /// <summary>
        /// Always true, so the single-player shot starts at 100 percent and ballIn is true; the
        /// stat lookup and the RandomEx roll are not reached.
        /// </summary>
        private bool forceToSuccess { get { return true; } }

        #region CharacterBehaviour functions

        //--initializing
        public override bool Initialize()
        {
            if (m_Hook_Initialize != null)
                return System.Convert.ToBoolean(m_Hook_Initialize.Call(new object[] { this })[0]);
            if (m_Fix_Initialize != null)
                m_Fix_Initialize.Call(new object[] { this });

            SetAnimationInventory();
            return true;
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            // Builds the inventory once, or rebuilds it in place when reset is true, registering
            // both directional clips with the default style.
            if (animationInventory == null || reset)
            {
                if (animationInventory == null) animationInventory = new AnimationInventory();
                else animationInventory.Reset();

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default);

                for (int i = 0; i < _anim.Length; ++i)
                    animationInventory.AddItemToInventory(_anim[i], _anim[i], 0, 1);
            }
        }

        public override Vec3 GetRootAnimScale()
        {
            if (m_Hook_GetRootAnimScale != null)
                return m_Hook_GetRootAnimScale.Call(new object[] { this })[0] as Vec3;
            if (m_Fix_GetRootAnimScale != null)
                m_Fix_GetRootAnimScale.Call(new object[] { this });

            // Root-motion scale toward the rim, computed by the inventory with a bound of
            // Vector3.one * 2 on the Y and Z axes.
            return (Vec3)animationInventory.CalcScaleValue(rim.position, Vector3.one * 2f, AnimationInventory.ScaleOption.YZ, true);
        }
        public override bool CanBehaviour()
        {
            if (m_Hook_CanBehaviour != null)
                return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(new object[] { this })[0]);
            if (m_Fix_CanBehaviour != null)
                m_Fix_CanBehaviour.Call(new object[] { this });

            // Only the server-side character that owns the ball may start it, and not while the
            // game is in its BallClear phase.
            if (!server) return false;

            if (!ball.IsOwner(character.charID)) return false;

            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear) return false;

            // 엔드라인이 2.3 밖에안됨
            float dist = Vector3.Distance(rim.position.YZero(), position.YZero());
            // Horizontal rim distance, heights dropped, must lie within 0.5 to 2.5; a distance of
            // 0.4 or 2.6 is rejected.
            if (dist < 0.5f || dist > 2.5f) return false;

            // A true result from the stage's angle check against 145 rejects the move.
            if (Singleton<Stage>.Instance.Angle_limitation(position, 145f)) return false;

            return true;
        }

        public override void ProcessSingleBehaviour()
        {
            if (m_Hook_ProcessSingleBehaviour != null)
            {
                m_Hook_ProcessSingleBehaviour.Call(new object[] { this });
                return;
            }
            if (m_Fix_ProcessSingleBehaviour != null)
                m_Fix_ProcessSingleBehaviour.Call(new object[] { this });

            // The Cheat switch below may replace this start value, and whatever results is passed
            // to BallAnimation.Find and stored in state.shootpercent.
            float shootpercent = forceToSuccess ? 100f : stat.GetShootPercent(charBehavID, 0.0f, 0.0f);

            switch (cheat)
            {
                case Cheat.Fail: shootpercent = 0f; break;
                case Cheat.Success: shootpercent = 100f; break;
                default: break;
            }
            bool ballIn = forceToSuccess ? true : RandomEx.Percent(shootpercent);

            BallAnimation ballAnim = BallAnimation.Find(BallBehaviour.Type.LAYUP_NEAR, character.stat.level, position, ballIn, shootpercent);
            // Without a matching near-layup ball animation nothing is changed or sent, so the
            // state stays as it was.
            if (ballAnim == null) return;

            float yaw = animationInventory.CalcYaw(rim.position);

            //방향에 따른 애니메이션 결정
            Vector3 v = rim.position - position;
            // The side is measured against state.yaw before it is overwritten below, so it is
            // relative to the facing held before turning to the rim; a negative signed angle picks
            // the left clip, zero or positive the right.
            float _dir = VectorEx.SignedAngle(v.YZero(), VectorEx.FromYaw(state.yaw), Vector3.up);
            bool isLeft = _dir < 0f ? true : false;

            if (isLeft) animationInventory.SetCategory("dreamshakelayup_left");
            else animationInventory.SetCategory("dreamshakelayup_right");

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = yaw;
            // animationInventory.name reflects the category just set, so the clip chosen by side
            // is the one broadcast.
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.shootpercent = shootpercent;
            state.rootAnimScale = GetRootAnimScale();
            state.lookTarget = 0;
            state.collision = false;

            state.feverStyle = animationInventory.feverStyle;

            NotifyStateChanged();

            // Release time in local game time: at 10.0 with an inventory ballOutTime of 0.4 the
            // ball leaves at 10.4, and the loose-ball time below adds the ball animation's own
            // loose time to that.
            float ballOutTime = GameTime.local + animationInventory.ballOutTime;

            ball.SendShootRequest(charBehavID,
                                  BallBehaviour.Type.LAYUP_NEAR,
                                  charID,
                                  ballOutTime,
                                  ballAnim.name,
                                  ballAnim.goalIn,
                                  ballOutTime + ballAnim.GetLooseBallTime(),
                                  stat.shootMarked,
                                  false,
                                  animationInventory.GetHandPositionInWorld()
                                  );
        }

        public override void ProcessMultiBehaviour()
        {
            if (m_Hook_ProcessMultiBehaviour != null)
            {
                m_Hook_ProcessMultiBehaviour.Call(new object[] { this });
                return;
            }
            if (m_Fix_ProcessMultiBehaviour != null)
                m_Fix_ProcessMultiBehaviour.Call(new object[] { this });

            // Uses the transform's current position and shadows the position member for the rest
            // of this method.
            Vector3 position = transform.position;

            float shootpercent = stat.GetShootPercent(charBehavID, 0.0f, 0.0f);

            bool ballIn = RandomEx.Percent(shootpercent);

            // This path looks up the LAYUP type rather than LAYUP_NEAR; a missing animation is
            // only logged and the method carries on.
            BallAnimation ballAnim = BallAnimation.Find(BallBehaviour.Type.LAYUP, character.stat.level, position, ballIn, shootpercent);
            if (ballAnim == null)
                TypeDebug.err(TypeDebug.LogType.Skill, string.Format("ballAnim is not exist, Behaviour : {0}", charBehavID));

            float yaw = animationInventory.CalcYaw(rim.position);

            //방향에 따른 애니메이션 결정
            Vector3 v = rim.position - position;
            float _dir = VectorEx.SignedAngle(v.YZero(), VectorEx.FromYaw(state.yaw), Vector3.up);
            bool isLeft = _dir < 0f ? true : false;

            if (isLeft) animationInventory.SetCategory("dreamshakelayup_left");
            else animationInventory.SetCategory("dreamshakelayup_right");

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = yaw;
            state.rootAnimScale = GetRootAnimScale();
            state.lookTarget = 0;
            state.collision = false;

            state.feverStyle = animationInventory.feverStyle;

            // Animation names are blanked for the NotifyStateChanged(true) call and restored right
            // after, so that notification carries no clip while the state sent by
            // SendCharacterStateImmediately does.
            state.mecanim = null;
            state.charanim = null;

            NotifyStateChanged(true);

            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;

            DisableInputForSeconds(GetAnimLength(state.mecanim));          //일단 startAction이 실행안되서 Input disable 시킴.

            state.targetPosition = GetMoveStopPosition();

            animationInventory.SetStateCategory();

            // set ball out time
            character.m_fBallOutTime = animationInventory.ballOutTime;

            character.m_fStartShootingTime = GameTime.local;

            character.SendCharacterStateImmediately(state);

        }

        public override void OnAnimEnd(string animEnd)
        {
            if (m_Hook_OnAnimEnd != null)
            {
                m_Hook_OnAnimEnd.Call(new object[] { this, animEnd });
                return;
            }
            if (m_Fix_OnAnimEnd != null)
                m_Fix_OnAnimEnd.Call(new object[] { this, animEnd });

            if (server)
            {
                // A ceremony handler may take over the end; otherwise a ball owner moves to
                // Dribble and anyone else to CharacterMove. Clients do nothing here.
                if (CeremonyOnAnimEnd()) return;

                if (ball.IsOwner(charID)) skill.ProcessFBTransition(ID.Dribble);
                else skill.ProcessFBTransition(ID.CharacterMove);
            }
        }

        #endregion
    }
}
