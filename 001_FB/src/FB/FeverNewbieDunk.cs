/*
 * Performs a close-range fever-mode dunk for the ball owner, which the server starts only within
 * 3.5 units of the rim on the floor plane and not from behind it. StartFeverNewbieDunk computes
 * the hand position near the rim and a shot percentage from where the root animation will end. In
 * single play it rolls the dunk's success and sends a shoot request straight to the ball.
 * Otherwise it notifies with the animation names cleared, stops the character and sends the full
 * state. Both branches reset the inventory at the end.
 */
using UnityEngine;

namespace FB
{
    public class FeverNewbieDunk : CharacterBehaviour
    {
        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return ID.FeverNewbieDunk;
            }
        }

        /// <summary>
        /// Largest flattened distance to the rim from which CanBehaviour allows the dunk.
        /// </summary>
        public float max_Range
        {
            get
            {
                return 3.5f;
            }
        }

        string _anim = "dunk_newbiedunk";

        public override bool Initialize()
        {
            SetAnimationInventory();

            return true;
        }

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
                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default);
                for (int run = 0; run < _anim.Length; run++)
                {
                    animationInventory.AddItemToInventory(_anim, _anim, 0, 1);
                }
            }
        }

        public override bool CanBehaviour()
        {
            if (server == false)
            {
                return false;
            }
            if (ball.IsOwner(character.charID) == false)
            {
                return false;
            }
            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear)
            {
                return false;
            }

            // Only from a specified range
            float rimDis = Vector3.Distance(rim.position.YZero(), position.YZero());
            if (rimDis > max_Range)
            {
                return false;
            }

            // Cannot be behind
            if (Singleton<Stage>.Instance.IsBehideRim(position) == true)
            {
                return false;
            }

            return true;
        }

        public override void ProcessMultiBehaviour()
        {
            StartFeverNewbieDunk();
            // Runs after the start call, which has restored state.mecanim, so the animation length
            // can be found.
            DisableInputForSeconds(GetAnimLength(state.mecanim));
        }

        public override void ProcessSingleBehaviour()
        {
            StartFeverNewbieDunk();
        }

        public override Vec3 GetRootAnimScale()
        {
            // Scales the animation's Y and Z components so that it reaches the rim.
            return animationInventory.CalcScaleValue(rim.position, Vector3.one * 2, AnimationInventory.ScaleOption.YZ, true);
        }

        public void StartFeverNewbieDunk()
        {
            state.behaviour = charBehavID;

            Vector3 cachedPosition = transform.position;

            // Hand position is worked out against the rim, then held within the stage's Z bounds.
            Vector3 ballpos = animationInventory.GetHandPositionInWorld(rim.position);
            ballpos = Singleton<Stage>.Instance.ZBoundStage(character, ballpos);

            state.shootfutureposition = animationInventory.GetRootPositionInWorld();
            // The percentage is based on where the animation leaves the character, not where the
            // character stands now.
            float probability = stat.GetShootPercent(charBehavID, state.shootfutureposition, 0f, 0f, true);
            UIStatisticInfo.Text(animationInventory.name + "   ", probability + ", ToRim : " + UIStatisticInfo.GetDistanceToRim(character));

            // True when the landing spot is outside the three-point line; the value is stored as
            // isLongPass and also passed in the shoot request.
            bool nearInside3PLine = Singleton<Stage>.Instance.IsInsideThreePointLine(state.shootfutureposition) == false;
            state.isLongPass = nearInside3PLine;

            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = VectorEx.YZero(cachedPosition);
            state.yaw = animationInventory.yaw;
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            // Scale is calculated again for each dunk, because it depends on the current distance
            // to the rim.
            state.rootAnimScale = GetRootAnimScale();
            state.lookTarget = 0;
            state.collision = false;
            state.feverStyle = 0;
            state.shootpercent = probability;
            state.shootmarked = stat.shootMarked;
            state.ballPos = ballpos;

            if (GameModeHelper.singlePlay == true)
            {
                // The success roll happens here, before the ball animation is chosen, so Find
                // receives the result and the percentage.
                bool accuracy = RandomEx.Percent(probability);
                BallAnimation anim = BallAnimation.Find(BallBehaviour.Type.DUNK, character.stat.level, ballpos, accuracy, probability);
                float ballOutTime = GameTime.local + animationInventory.ballOutTime;
                // The loose-ball time is counted from ball-out. For example, ball-out at 12.0 plus
                // a loose-ball time of 0.8 gives 12.8.
                ball.SendShootRequest(charBehavID, BallBehaviour.Type.DUNK, charID, ballOutTime, anim.name, anim.goalIn, ballOutTime + anim.GetLooseBallTime(), stat.shootMarked, nearInside3PLine, ballpos, 0);
                state.mecanim = animationInventory.name;
                state.charanim = animationInventory.name;
                NotifyStateChanged(false);
                // Reset only after the inventory's name and ball-out time have been read.
                animationInventory.Reset();
            }
            else
            {
                state.mecanim = null;
                state.charanim = null;
                NotifyStateChanged(true);
                state.mecanim = animationInventory.name;
                state.charanim = animationInventory.name;
                state.targetPosition = GetMoveStopPosition();
                // Stops the character where it stands before the state is sent, to go with the
                // stop position worked out above.
                character.CharacterStop(character.transform.position);
                animationInventory.SetStateCategory();
                character.m_fBallOutTime = animationInventory.ballOutTime;
                character.m_fStartShootingTime = GameTime.local;
                character.SendCharacterStateImmediately(state);
                animationInventory.Reset();
            }
        }
    }
}
