/*
 * A fadeaway jump shot for the ball owner, allowed only inside the correct area, with a two-item
 * animation inventory and a hit chance taken from the shoot percent plus fadeaway mentor bonuses.
 * Single play sends a shoot request and then notifies the new state. Multi play instead puts the
 * shot details into the state, stops the character, records ball-out timing, sends the state on
 * the character's client channel, notifies it and blocks input for the clip length. Both paths
 * reset the inventory after use.
 */
using UnityEngine;

namespace FB
{
    public class BackStepFastFadeaway : CharacterBehaviour
    {
        public BackStepFastFadeaway()
        {
        }
        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.BackstepFastFadeaway;
            }
        }
        public override bool Initialize()
        {
            bool result = base.Initialize();
            // If the base setup fails, the inventory is not built and false is returned.
            if (!result)
                return result;

            SetAnimationInventory();

            return result && base.Initialize();
        }
        public override bool CanBehaviour()
        {
            if (!ball.IsOwner(character.charID))
                return false;
            return IsWithinCorrectArea();
        }
        public override void SetAnimationInventory(bool reset = false)
        {
            // The inventory is built only when missing or on request, and an existing one is reset
            // rather than replaced.
            if (animationInventory == null || reset)
            {
                if (animationInventory == null)
                    animationInventory = new AnimationInventory();
                else
                    animationInventory.Reset();

                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, new string[0]);
                animationInventory.AddItemToInventory("backstep_fast_fadeaway", "backstep_fast_fadeaway", 0u, 1u);
                animationInventory.AddItemToInventory("fever_threepoint_normal", "fever_threepoint_normal", 0u, 1u);
            }
        }
        protected override float CalculateProbability()
        {
            // Both mentor bonuses fall back to 0 when not applied.
            float bonusPrb = character.GetApplySpecificStat(MentorBehaviour.ID.FadeawayshotPrb, 0f);
            float bonusAbs = character.GetApplySpecificStat(MentorBehaviour.ID.FadeawayshotAbs, 0f);

            float prob = stat.GetShootPercent(charBehavID, bonusPrb, bonusAbs);

            return prob;
        }
        void Update()
        {
            // Each call checks whether the animation is over.
            AnimationOver();
        }
        public override void ProcessSingleBehaviour()
        {

            // The category is selected before the yaw, hand position and animation name are read
            // from the inventory.
            animationInventory.SetCategory("backstep_fast_fadeaway");
            float yaw = animationInventory.CalcYaw(rim.position);
            bool isLongThree = character.IsThreePoint();


            Vector3 handPos = animationInventory.GetHandPositionInWorld();
            // The request carries the fadeaway type, ball-out time, three-point flag, release hand
            // position and cancel time.
            SendShootRequest(true, new CharacterBehaviour.ShootRequest(BallBehaviour.Type.FADEAWAY, animationInventory.ballOutTime, isLongThree, handPos, animationInventory.cancelTime), new CharacterBehaviour.BallAnimationSearch(handPos));


            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.velocity = Vector3.zero;
            state.charanim = animationInventory.name;
            state.mecanim = animationInventory.name;
            state.targetVelocity = Vector3.zero;
            state.yaw = yaw;
            state.rootAnimScale = null;
            state.lookTarget = 0;
            state.feverStyle = animationInventory.feverStyle;
            state.targetPosition = GetMoveStopPosition();

            NotifyStateChanged(false);
            // Resetting after use lets the next shot start from a fresh selection.
            animationInventory.Reset();
        }
        public override void ProcessMultiBehaviour()
        {
            animationInventory.SetCategory("backstep_fast_fadeaway");
            float yaw = animationInventory.CalcYaw(rim.position);
            bool isLongThree = character.IsThreePoint();

            // The three-point flag is stored in the state's isLongPass field.
            state.isLongPass = isLongThree;

            Vector3 handPos = animationInventory.GetHandPositionInWorld();

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = yaw;
            state.rootAnimScale = null;
            state.lookTarget = 0;
            state.feverStyle = animationInventory.feverStyle;
            state.shootmarked = stat.shootMarked;
            state.ballPos = handPos;
            // Expected root position of the character at the end of the clip, in world space.
            state.shootfutureposition = animationInventory.GetRootPositionInWorld();
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            state.targetPosition = GetMoveStopPosition();

            character.CharacterStop(character.transform.position);

            character.m_fBallOutTime = animationInventory.ballOutTime;
            // Absolute release time is now plus the clip offset, e.g. 10.0 + 0.6 = 10.6.
            character.m_fRealBallOutTime = GameTime.local + animationInventory.ballOutTime;
            character.m_fStartShootingTime = GameTime.local;

            // The state goes to this character's client channel before the local notification.
            Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(charID), state);

            NotifyStateChanged(false);
            animationInventory.Reset();
            // Input stays off for the length of the chosen mecanim clip.
            DisableInputForSeconds(GetAnimLength(state.mecanim));
        }
    }
}
