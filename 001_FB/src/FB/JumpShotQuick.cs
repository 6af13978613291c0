/*
 * Quick jump shot for a character who has just received the ball. CanBehaviour allows it by
 * character type or attacking team, server role, the Receive behaviour, distance from a fixed
 * point, and the absence of a long pass in flight. ProcessMultiBehaviour fills the shared state
 * from the one-item animation inventory, stops the character, records ball-out timing and sends
 * the state to the client channel. ProcessSingleBehaviour sends a range-shot request instead. Both
 * read animation data, so the inventory must already be built by SetAnimationInventory, which
 * Initialize runs.
 */
using UnityEngine;

namespace FB
{
    public class JumpShotQuick : Shoot
    {
        /// <summary>
        /// Fixed reference point whose X and Z are the centre of the minimum range checked in
        /// CanBehaviour.
        /// </summary>
        Vector3 shootableOrigin = new Vector3(0, 0, 14.0f);

        #region Main
        public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.JumpShotQuick; } }

        protected override string anim { get { return "jumpshot_quick"; } }

        #endregion

        public override bool Initialize()
        {
            SetAnimationInventory();

            return true;
        }

        /// <summary>
        /// Builds the inventory on the first call. When reset is true it clears and refills the
        /// same instance; in any other case it does nothing. The inventory holds one item, keyed by
        /// the behaviour name.
        /// </summary>
        public override void SetAnimationInventory(bool reset = false)
        {
            if (animationInventory == null || reset)
            {
                if (animationInventory == null)
                    animationInventory = new AnimationInventory();
                else
                    animationInventory.Reset();
                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, charBehavID.ToString());
                animationInventory.AddItemToInventory(charBehavID.ToString(), anim, 0, 1);
            }
        }



        #region For Component Can 
        public override bool CanBehaviour()
        {
            // User-controlled original characters and AI training characters pass this check on
            // any team; every other character must be on the attacking team.
            if (character.charType != CharacterType.USER_ORIGINAL && character.charType != CharacterType.AI_TRAINING && character.team != GameManager.Instance.state.attackTeam)     
                return false;
            if (server == false)   
                return false;
            
            if (state.behaviour != CharacterBehaviour.ID.Receive)      
                return false;         

            // Distance is measured on the ground plane, and the shot is refused inside the range.
            // With the character at (0, 0, 6) the distance is 8, so the shot is allowed only if 8
            // is at least JUMPSHOTQUICK_RANGE.
            if (Vector3.Distance(shootableOrigin.YZero(), position.YZero()) < Define.JUMPSHOTQUICK_RANGE)     
                return false;
            else
            {
                // Reached only once the range test passes: a pass ball in flight that is flagged
                // as a long pass blocks the quick shot.
                var _tempBall = ball.Find(BallBehaviour.ID.PASS);
                if (_tempBall != null && _tempBall.isLongPass)       
                    return false;
            }

            return true;
        }
        #endregion

        #region  For Multi
        public override void ProcessMultiBehaviour()
        {
            var myPosition = transform.position;
            var yaw = animationInventory.CalcYaw(rim.position);
            var onBallPos = animationInventory.GetHandPositionInWorld();

            var _onFever = character.IsThreePoint();
            state.isLongPass = _onFever;

            #region  For State
            state.behaviour = charBehavID;
            state.turn = GameManager.Instance.state.turn;
            state.time = GameTime.local;
            state.position = myPosition.YZero();
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = yaw;
            state.rootAnimScale = null;
            state.lookTarget = 0;       
            state.feverStyle = 0;
            state.shootmarked = stat.shootMarked;
            state.ballPos = onBallPos;
            state.shootfutureposition = animationInventory.GetRootPositionInWorld();
            state.mecanim = anim;
            state.charanim = anim;
            state.targetPosition = GetMoveStopPosition();
            #endregion


            character.CharacterStop(character.transform.position);

            // ballOutTime is an offset from the animation start. The absolute release time adds it
            // to the current local time, so 0.4 at time 12.0 gives 12.4.
            var duration = animationInventory.ballOutTime;
            character.m_fBallOutTime = duration;
            character.m_fRealBallOutTime = GameTime.local + duration;

            animationInventory.SetStateCategory();
            character.m_fStartShootingTime = GameTime.local;

            Messenger.Send(Message.Channel.CHARACTER_CLIENT(charID), state);
            #region For State Update 
            
            NotifyStateChanged(false);
            #endregion
        }

        #endregion

        #region For Probability
        public virtual float GetShootPercent()
        {
            var jumpshotPrb = character.GetApplySpecificStat(MentorBehaviour.ID.JumpshotQuickPrb, 0);
            var jumpshotAbs = character.GetApplySpecificStat(MentorBehaviour.ID.JumpshotQuickAbs, 0);
            // Mentor stats default to 0 when absent and are combined with the character's shooting
            // chance for this behaviour.
            var _get = stat.GetShootPercent(charBehavID, jumpshotPrb, jumpshotAbs);
            return _get;
        }
        #endregion


        #region For Single
        public override void ProcessSingleBehaviour()
        {
            var yaw = animationInventory.CalcYaw(rim.position);
            var onBallPos = animationInventory.GetHandPositionInWorld();

            // The third ShootRequest argument is true when the ground position lies outside the
            // three-point line.
            SendShootRequest(true, //left & right animation will play
                new ShootRequest(BallBehaviour.Type.RANGE_SHOOT, animationInventory.ballOutTime, !(Singleton<Stage>.Instance.IsInsideThreePointLine(position.YZero())), onBallPos)
                , new BallAnimationSearch(position)
                );

            state.behaviour = charBehavID;
            state.turn = GameManager.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.yaw = yaw;
            state.rootAnimScale = null;
            state.lookTarget = 0;        
            state.feverStyle = 0;
            state.targetPosition = GetMoveStopPosition();

            NotifyStateChanged(false);
        }
        #endregion     
    }
}
