/*
 * Fake pass out of a layup: a ball owner close to the rim passes to a nearby teammate while still
 * facing the rim. CanBehaviour checks possession and rim distance, stores the teammate chosen by
 * FindReceiver in the receiver field and sets the left or right animation category. Both Process
 * methods and FindBallAnimation read that field, so CanBehaviour has to run first. GetPassData
 * builds a chest pass whose start time and position come from the ball_out event. The multiplayer
 * path writes state, applies the pass to the ball and sends state to the client channel, while the
 * single path sends a pass request. Both can hand user control to the receiver.
 */
using System;
using UnityEngine;
using LuaInterface;

namespace FB
{
    public class LayupFakePass : Pass
    {
        #region Main
        public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.LayupFakePass; } }
        /// <summary>
        /// Set by CanBehaviour and kept between calls; null when no teammate qualifies.
        /// </summary>
        Character receiver = null;
        #endregion

        #region Initialize
        public override bool Initialize()
        {
            SetAnimationInventory();

            return base.Initialize();
        }
        public override void SetAnimationInventory(bool reset = false)
        {
            if (animationInventory == null || reset)
            {
                if (animationInventory == null)
                    animationInventory = new AnimationInventory();
                else
                    animationInventory.Reset();
                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.LeftAndRight);
                animationInventory.AddItemToInventory(charBehavID.ToString(), "pass_layup", 0, 1);
            }
        }

        #endregion

        #region AnimationEvent
        /// <summary>
        /// Only the server returns the character to ordinary movement when the animation ends.
        /// </summary>
        public override void OnAnimEnd(string animEnd)
        {
            if (server)
                skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
        }

        /// <summary>
        /// Unit scale, so root-motion offsets are used unscaled.
        /// </summary>
        public override Vec3 GetRootAnimScale()
        {
            return Vector3.one;
        }

        #endregion

        public override float GetTime()
        {
            return GameTime.local;
        }

        #region For Component Can 
        public override bool CanBehaviour()
        {
            //check posession
            if (!Singleton<Ball>.Instance.IsOwner(character.charID)) return false;

            //check if in rim range
            float distToRim = Vector3.Distance(rim.position.YZero(), position.YZero());
            if (distToRim > Define.LAYUP_FAKE_PASS_RIM_DISTANCE) return false;

            receiver = FindReceiver(character);
            if (receiver == null) return false;

            // Both directions are flattened before the angle is taken. A negative angle from the
            // rim direction to the receiver direction selects the left category.
            var _angle = VectorEx.SignedAngle((rim.position - position).YZero(), (receiver.position - position).YZero());
            var _isLeft = false;
            if (_angle < 0)
                _isLeft = true;

            animationInventory.SetCategory(charBehavID.ToString(), _isLeft);

            return true;
        }
        #endregion

        #region For Multi
        public override void ProcessMultiBehaviour()
        {
            if (!server) return;
            if (receiver == null) return;

            // Interception fields are cleared first so values from an earlier pass do not carry
            // over.
            InterCepterID = 0;

            state.intercepter = 0;
            state.ColideTarget = 0;
            state.shootmarked = false;
            mode = Mode.Pass;

            var passData = GetPassData(receiver);
            character.m_nReceiverID = receiver.charID;
            state.receiver = receiver.charID;
            state.passType = passData.type;
            state.isLongPass = passData.isLongPass;


            state.ballanimation = passData.ballAnim;

            state.ballPos = passData.startPos;

            // Copies state.position before it is overwritten a few lines below, so it holds the
            // position stored by the previous state.
            state.shootfutureposition = state.position;
            state.balltime = passData.startTime;

            state.behaviour = charBehavID;
            state.time = GameTime.local;
            state.position = position;
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = (rim.position - position).YZero().Yaw();
            state.rootAnimScale = GetRootAnimScale();
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.feverStyle = 0;
            state.targetPosition = GetMoveStopPosition();
            isFoundIntercepter = CheckInterCept(receiver);
            // This class's GetPassData always sets isLongPass to false, so with it this block is
            // always entered. A found interceptor is recorded; otherwise a nice-pass check may
            // mark the state.
            if (!state.isLongPass || isFoundIntercepter)
            {
                if (isFoundIntercepter)
                {
                    state.intercepter = InterCepterID;
                    state.ColideTarget = (uint)IntercepterBehavID;
                }
                else
                {
                    InterCepterID = 0;
                    state.intercepter = 0;
                    state.ColideTarget = 0;
                    if (CheckNicePass(receiver))
                    {
                        state.shootmarked = true;
                    }

                }
            }

            character.CharacterStop(character.transform.position);
            SetPassBallState(passData, receiver);

            Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);
            #region For State Update 
            
            NotifyStateChanged(false);
            #endregion

            // Control moves to the receiver only in team-control mode, only for the user's own
            // character, only on the server, and only when no interceptor was found.
            if (GameModeHelper.isTeamControl() && character.charType == CharacterType.USER_ORIGINAL && server && !isFoundIntercepter)
            {

                Singleton<CharacterManager>.Instance.ChangeUserControlPlayerManual(character.charID, receiver.charID);
            }
        }
        #endregion

        #region For Single
        public override void ProcessSingleBehaviour()
        {
            if (!server) return;

            InterCepterID = 0;

            state.intercepter = 0;
            state.ColideTarget = 0;
            state.shootmarked = false;
            mode = Mode.Pass;

            // receiver must be non-null here; it is set by CanBehaviour.
            var passData = GetPassData(receiver);
            character.m_nReceiverID = receiver.charID;
            state.receiver = receiver.charID;

            state.behaviour = charBehavID;
            state.turn = GameManager.Instance.state.turn;
            state.time = GetTime();
            state.position = character.position;
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.yaw = (rim.position - position).YZero().Yaw();
            state.rootAnimScale = GetRootAnimScale();
            state.lookTarget = 0;
            state.collision = false;
            state.feverStyle = 0;
            state.targetPosition = GetMoveStopPosition();
            state.passType = passData.type;
            state.isLongPass = passData.isLongPass;

            var CheckNice = false;
            float mentorPer = 0;
            float mentorAbs = 0;
            isFoundIntercepter = CheckInterCept(receiver);
            if (!state.isLongPass || isFoundIntercepter)
            {
                if (isFoundIntercepter)
                {
                    state.intercepter = InterCepterID;
                    state.ColideTarget = (uint)IntercepterBehavID;
                }
                else
                {
                    InterCepterID = 0;
                    state.intercepter = 0;
                    state.ColideTarget = 0;
                    if (CheckNicePass(receiver))
                    {
                        state.shootmarked = true;
                        // SendNicePass fills the nice-pass flag and mentor values forwarded to the
                        // ball request below. Without a nice pass they stay false and 0.
                        SendNicePass(out CheckNice, out mentorAbs, out mentorPer);
                    }

                }
            }

            NotifyStateChanged(false);

            if (GameModeHelper.isTeamControl() && character.charType == CharacterType.USER_ORIGINAL && server && !isFoundIntercepter)

                Singleton<CharacterManager>.Instance.ChangeUserControlPlayerManual(character.charID, receiver.charID);

            var ev = AnimEvent(animationInventory.name, "ball_out");
            // Release time for the request is the current local time plus the ball_out offset; for
            // example 10.0 + 0.3 gives 10.3.
            var duration = GetTime() + ev.time;
            if (DebugUI.isOn)
                DebugUI.Sphere("passStartPos", passData.startPos);

            ball.SendPassBallRequest(charID, receiver.charID, passData.startPos, duration, FindBallAnimation(0), BallBehaviour.PassType.CHEST,false, charBehavID,CheckNice,mentorAbs,mentorPer);
        }
        #endregion

        /// <summary>
        /// Scans teammates other than the passer that are in good condition and within 6 units on
        /// the ground plane. The nearest by 3D distance wins, but a teammate asking for the ball
        /// replaces a non-asking choice regardless of distance. Once the choice is asking,
        /// non-asking teammates are skipped. Example: A at 5 not asking, then B at 5.5 asking,
        /// gives B; a later C at 3 not asking is skipped.
        /// </summary>
        protected override Character FindReceiver(Character passer)
        {
            var thresholdDistance = 6f;
            Character closestReceiver = null;
            var receivers = Character.GetAllByTeam(passer.team);
            for (int i = 0; i < receivers.Count; i++)
            {
                var rec = receivers[i];
                if (rec == passer) continue;
                if (!IsReceiverInGoodCondition(rec)) continue;
                if (closestReceiver != null && closestReceiver.state.giveMeTheBall && !rec.state.giveMeTheBall) continue;
                var _distance = Vector3.Distance(passer.position.YZero(), rec.position.YZero());
                if (_distance > 6f) continue;
                var distance = Vector3.Distance(rec.position, passer.position);
                if (distance < thresholdDistance || (closestReceiver != null && !closestReceiver.state.giveMeTheBall && rec.state.giveMeTheBall))
                {
                    closestReceiver = rec;
                    thresholdDistance = distance;
                }
            }
            return closestReceiver;
        }

        protected override Pass.PassData GetPassData(Character receiver)
        {
            PassData data = new PassData();

            data.type = BallBehaviour.PassType.CHEST;
            data.ballAnim = FindBallAnimation(0, data.type);
            // Reads the level digits after G in the ball animation name. For pass_G3 there is only
            // one underscore, so the length is 7 - 6 = 1, the text is 3 and the level is 3. If
            // there is a second underscore, the digits stop before the last one.
            var _start = data.ballAnim.IndexOf("G");
            if (_start != -1)
            {
                var _middle = data.ballAnim.LastIndexOf("_") != data.ballAnim.IndexOf("_") ? data.ballAnim.LastIndexOf("_") - (_start + 1) : data.ballAnim.Length - (_start + 1);
                var _levelText = data.ballAnim.Substring(_start + 1, _middle);
                data.level = int.Parse(_levelText);
            }
            data.isTurn = false;
            data.charAnim = animationInventory.name;
            var lookYaw = (rim.position - position).YZero().Yaw();
            data.lookYaw = lookYaw;
            var ev = AnimEvent(data.charAnim, "ball_out");
            character.m_fBallOutTime = ev.time;
            data.startTime = GameTime.local + ev.time;
            // Ball start is the event's root offset plus ball offset, placed in world space around
            // the unflattened position with the yaw toward the rim.
            data.startPos = position.LocalToWorldPoint(lookYaw, ev.rootPosition + ev.ballPosition);

            DebugUI.Sphere("data.startPos", data.startPos, 0.25f, Color.yellow);
            data.isLongPass = false;
            return data;
        }

        /// <summary>
        /// Picks the name from the ground distance to the receiver field, which must already be
        /// set. For example, 3.8 units falls in the 4 bucket and gives pass_G3, and anything over
        /// 4.5 gives pass_G5.
        /// </summary>
        protected override string FindBallAnimation(float distance, BallBehaviour.PassType passType = BallBehaviour.PassType.CHEST)
        {
            var returnValue = "pass_G";
            var length = Vector3.Distance(character.position.YZero(), receiver.position.YZero());
            var suffix = string.Empty;

            if (length <= 3)
                suffix = "1";
            else if (length <= 3.5)
                suffix = "2";
            else if (length <= 4)
                suffix = "3";
            else if (length <= 4.5)
                suffix = "4";
            else
                suffix = "5";

            returnValue += suffix;

            var ball_anim = BallAnimation.Find(returnValue);           
            // Also records the ball animation's duration on the character.
            character.m_fBallDuration = ball_anim.duration;
            return returnValue;
        }

        #region For Debug
        void OnDisable()
        {
            // Returns early when the whole object is inactive, so collision is cleared only when
            // this component is disabled on an active object.
            if (!gameObject.activeInHierarchy) return;
            state.collision = false;
        }
        #endregion
    }
}
