/*
 * A fever-mode finish for the ball carrier that picks a layup or a dunk from the angle between the
 * move input and the direction to the rim. The order of calls matters: GetType must run first,
 * because StartFeverArtLayup reads type.Value to choose the animation category and the ball
 * animation, and it does so in both single and multi play. StartFeverArtLayup then rolls success,
 * sends the shot request in single play or records the action type in multiplayer, and stores the
 * root-motion scale. GetRootAnimScale later recomputes that scale from the recorded action type,
 * with separate paths for server and client.
 */
using UnityEngine;

namespace FB
{
    public class FeverAceSelection : CharacterBehaviour
    {
        public enum Type
        {
            Layup,
            Dunk
        }

        /// <summary>
        /// This is null until GetType runs. If it is still null, StartFeverArtLayup's type.Value
        /// throws InvalidOperationException.
        /// </summary>
        private Type? type;
        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.FeverAceSelection;
            }
        }

        public override bool Initialize()
        {
            // The inventory is built before base initialization, so it exists for anything that
            // base.Initialize calls.
            SetAnimationInventory();
            return base.Initialize();
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            // The inventory is built on the first call, or rebuilt when reset is true. A rebuild
            // reuses the existing object through Reset instead of allocating a new one.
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
                // The keys are the lower-cased enum names, for example Type.Layup gives "layup".
                string layupKey = Type.Layup.ToString().ToLower();
                string dunkKey = Type.Dunk.ToString().ToLower();
                animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default, new string[] { layupKey, dunkKey });
                animationInventory.AddItemToInventory(layupKey, "fever_aceselection_layup", 0u, 1u);
                animationInventory.AddItemToInventory(dunkKey, "fever_aceselection_dunk", 0u, 1u);
            }
        }

        public override bool CanBehaviour()
        {
            bool result = true;
            // `&=` on bools does not short-circuit, so every check is evaluated. All three must
            // hold: a game is in progress or training mode is active, this character owns the
            // ball, and it stands within the correct area.
            result &= gameManager.isDuringGame || GameModeHelper.isTraining;
            result &= ball.IsOwner(character.charID);
            return result & IsWithinCorrectArea();
        }

        public Type? GetType()
        {
            type = default(Type?);
            // This is a signed angle around the up axis, from the grounded direction to the rim to
            // the move input. Only angles strictly between -45° and 45° give Dunk: 30° is a dunk,
            // while 45° or -90° is a layup.
            float angle = VectorEx.SignedAngle(Singleton<Stage>.Instance.ToRim(VectorEx.YZero(character.position)), moveInput, Vector3.up);
            if (angle < 45f && angle > -45f)
            {
                type = Type.Dunk;
            }
            else
            {
                type = Type.Layup;
            }
            return type;
        }

        public override Vec3 GetRootAnimScale()
        {
            // Action types other than Layup and Dunk fall through and return the stored scale
            // unchanged.
            Vector3 scale = (Vector3)state.rootAnimScale;
            switch (state.actiontype)
            {
            case CharacterState.ActionType.Layup:
                // The server recomputes the scale along the line to the rim. Other peers scale
                // toward the stored targetPosition but keep the stored y, so the vertical part
                // matches what was published.
                if (server)
                {
                    scale = GetScaleValue();
                }
                else
                {
                    scale = animationInventory.CalcScaleValueWithOutEvent((Vector3)state.targetPosition, Vector3.one * 2f, AnimationInventory.ScaleOption.XYZ, true);
                    scale.y = state.rootAnimScale.y;
                }
                break;
            case CharacterState.ActionType.Dunk:
                scale = animationInventory.CalcScaleValue(rim.position, Vector3.one * 3f, AnimationInventory.ScaleOption.XYZ, true);
                break;
            }
            return (Vec3)scale;
        }

        private Vector3 GetScaleValue()
        {
            // The same helper feeds both the server-side layup branch of GetRootAnimScale and the
            // layup scale stored at the end of StartFeverArtLayup, so the two agree.
            Vector3 linealToRim = Singleton<Stage>.Instance.GetLinealToRim(position, -1f);
            return animationInventory.CalcScaleValue(linealToRim, Vector3.one * 2f, AnimationInventory.ScaleOption.YZ, true);
        }

        public override void ProcessMultiBehaviour()
        {
            // Both modes share one routine; single and multi play are split inside it.
            StartFeverArtLayup();
        }

        public override void ProcessSingleBehaviour()
        {
            StartFeverArtLayup();
        }

        private void StartFeverArtLayup()
        {
            animationInventory.SetCategory(type.Value.ToString());
            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            // m_vOldPos and state.position both get the same grounded position.
            character.m_vOldPos = VectorEx.YZero(position);
            state.position = (Vec3)VectorEx.YZero(position);
            state.velocity = (Vec3)Vector3.zero;
            state.targetVelocity = (Vec3)Vector3.zero;
            state.yaw = animationInventory.CalcYaw(rim.position);
            state.lookTarget = 0u;
            state.collision = false;
            state.feverStyle = animationInventory.feverStyle;
            state.shootmarked = stat.shootMarked;
            state.ballPos = (Vec3)animationInventory.GetHandPositionInWorld();
            state.shootfutureposition = (Vec3)rim.position;
            state.mecanim = animationInventory.name;
            state.charanim = animationInventory.name;
            // Success is rolled once here and passed to BallAnimation.Find, so the chosen ball
            // animation and the shot request share a single outcome.
            float probability = CalculateProbability();
            bool success = RandomEx.Percent(probability);
            float distanceToRim = Singleton<Stage>.Instance.DistanceToRim(VectorEx.YZero(position));
            BallAnimation ballAnimation = new BallAnimation();
            BallBehaviour.Type ballType = BallBehaviour.Type.LAYUP;
            switch (type.Value)
            {
            case Type.Layup:
                {
                    // For a layup, the ball animation is looked up at the predicted world position
                    // of the "jump" event. That position is the clip's root offset at that moment,
                    // scaled and turned by the yaw toward the rim. The near or far layup variant
                    // is chosen from the distance to the rim.
                    Vector3 linealToRim = Singleton<Stage>.Instance.GetLinealToRim(VectorEx.YZero(position), 0.35f);
                    Vector3 scale = animationInventory.CalcScaleValue(linealToRim, Vector3.one * 2f, AnimationInventory.ScaleOption.XYZ, false);
                    CharacterAnimation characterAnimation = CharacterAnimation.Find(character.table.bodyShape, animationInventory.name);
                    Vector3 rootPosition = characterAnimation.GetRootPosition(characterAnimation.FindEvent("jump").time);
                    Vector3 worldPosWithScale = GetWorldPosWithScale(VectorEx.YZero(position), rootPosition, animationInventory.CalcYaw(rim.position), scale);
                    BallBehaviour.Type layupType = BallBehaviour.GetLayupType(Define.IsInNearLayupDist(distanceToRim));
                    ballAnimation = BallAnimation.Find(layupType, character.stat.level, worldPosWithScale, success, probability);
                    break;
                }
            case Type.Dunk:
                // A dunk uses the rim position directly and switches the ball type sent with the
                // request.
                ballAnimation = BallAnimation.Find(BallBehaviour.Type.DUNK, character.stat.level, rim.position, success, probability);
                ballType = BallBehaviour.Type.DUNK;
                break;
            }
            // The release time is the start time plus the clip's ball-out offset: with state.time
            // 10.0 and ballOutTime 0.8 it is 10.8. The loose-ball time is added on top of that.
            character.m_fBallOutTime = animationInventory.ballOutTime;
            character.m_fRealBallOutTime = state.time + character.m_fBallOutTime;
            character.m_fStartShootingTime = state.time;
            if (GameModeHelper.singlePlay)
            {
                ball.SendShootRequest(charBehavID, ballType, character.charID, character.m_fRealBallOutTime, ballAnimation.name, success, character.m_fRealBallOutTime + ballAnimation.GetLooseBallTime(), state.shootmarked, false, (Vector3)state.ballPos, 0f);
            }
            else
            {
                // In multiplayer no shot request is sent here. The action type recorded below is
                // what GetRootAnimScale reads on every peer.
                switch (type.Value)
                {
                case Type.Layup:
                    state.actiontype = CharacterState.ActionType.Layup;
                    break;
                case Type.Dunk:
                    state.actiontype = CharacterState.ActionType.Dunk;
                    break;
                }
                animationInventory.SetStateCategory();
                character.CharacterStop(character.transform.position);
            }
            // The stored scale mirrors the server path of GetRootAnimScale: a dunk scales XYZ
            // toward the rim with Vector3.one * 3, and a layup uses GetScaleValue.
            if (type == Type.Dunk)
            {
                state.rootAnimScale = (Vec3)animationInventory.CalcScaleValue(rim.position, Vector3.one * 3f, AnimationInventory.ScaleOption.XYZ, true);
            }
            else
            {
                state.rootAnimScale = (Vec3)GetScaleValue();
            }
            state.targetPosition = (Vec3)GetMoveStopPosition();
            NotifyStateChanged(false);
            // The inventory is reset after publishing, but the type field keeps its value until
            // the next GetType call.
            animationInventory.Reset();
        }

        public override void OnAnimEnd(string animState)
        {
            // On the server the ceremony handler can consume the animation end. Otherwise the base
            // class handles it.
            if (server && CeremonyOnAnimEnd())
            {
                return;
            }
            base.OnAnimEnd(animState);
        }
    }
}
