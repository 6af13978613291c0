/*
 * Implements a basketball pass as a character behaviour. It picks a teammate to receive the ball,
 * chooses the pass type and the passer and ball animations, and rolls for intercepts, nice passes
 * and long-pass failures. StartPass sends single play to StartSinglePass, which hands the result
 * to the ball through SendPassBallRequest. Multiplayer goes to StartMultiPass, which fills the
 * CharacterState and sends it on the character's client channel. CheckMovePass and CheckInterCept
 * must run before GetPassData, because pass-type and animation selection read the m_bIsMovePass
 * and isFoundIntercepter fields they set. Almost every method first checks a paired static
 * m_Hook_/m_Fix_ Lua function.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LuaInterface;

namespace FB
{
    /// <summary>
    /// The receiver search, intercept checks and animation choice are virtual or read charBehavID,
    /// so subclasses such as a baseball or rebound pass reuse this flow with their own ID and
    /// conditions.
    /// </summary>
    public class Pass : CharacterBehaviour
    {
        public enum Mode
        {
            None,
            Pass,
            PassCancel,
            BaseballPass,
        }

        /// <summary>
        /// Bundle built by GetPassData and consumed by both start paths: pass type, ball and
        /// character animation names, facing yaw, whether the body turns to the receiver, the
        /// ball's release point and time, and the level number parsed from the ball animation name.
        /// </summary>
        public struct PassData
        {
            public BallAnimation ballAnimation;
            public string charAnim;
            public string ballAnim;
            public float lookYaw;
            public bool isLongPass;
            public bool isTurn;
            public BallBehaviour.PassType type;
            public Vector3 startPos;
            public float startTime;
            public int level;
        }

        /// <summary>
        /// Maximum angle, in degrees, between the passer-to-receiver and passer-to-defender
        /// directions for SelectPassType to treat a nearby defender as blocking the lane and switch
        /// to an overhead pass.
        /// </summary>
        protected const float LIMIT_PASS_ANGLE = 30f;
        /// <summary>
        /// Nice passes are only possible at receiver distances in [3, 8). The upper bound also
        /// serves as the long-pass threshold in isLongDistance, so a distance of exactly 8 is
        /// neither long nor a nice-pass candidate.
        /// </summary>
        protected const float NICE_PASS_MIN_DIST = 3f;
        protected const float NICE_PASS_MAX_DIST = 8f;

        /// <summary>
        /// Set by CheckMovePass before animations are picked. When true, SelectPassAnimation uses
        /// the passrun_ names and the start paths keep the passer's velocity instead of stopping.
        /// </summary>
        public bool m_bIsMovePass;
        protected StatSetTable.Row passRow { get { return StatSetTable.pass; } }
        protected StatSetTable.Row stealRow { get { return StatSetTable.steal; } }
        protected StatSetTable.Row jumpRow { get { return StatSetTable.jump; } }

        /// <summary>
        /// Written by CheckInterCept with the closest qualifying opponent and the behaviour it
        /// would use (Intercept or FeverInterceptCatch). The start paths reset it before the check
        /// and copy it into state.intercepter and state.ColideTarget.
        /// </summary>
        public uint InterCepterID;
        public CharacterBehaviour.ID IntercepterBehavID;

        /// <summary>
        /// Subclasses override this. SelectPassType, CheckMovePass, CanBehaviour and the intercept
        /// exception lists compare it to decide which branch applies.
        /// </summary>
        public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.Pass; } }

        /// <summary>
        /// Behaviours during which a multiplayer pass never counts as a moving pass; CheckMovePass
        /// scans this array against the current state.behaviour.
        /// </summary>
        protected CharacterBehaviour.ID[] forceStopBehaviours = new CharacterBehaviour.ID[]
        {
            CharacterBehaviour.ID.ThreePointFreeThrow,
        };

        [UnityEngine.SerializeField]
        float shortDistance = 4f;
        [UnityEngine.SerializeField]
        float passFactor = 0.04f;

        /// <summary>
        /// Result of the last CheckInterCept call. SelectPassType reads it to force a chest pass,
        /// and the start paths read it to skip nice-pass and control-switch logic.
        /// </summary>
        protected bool isFoundIntercepter = false;
        protected Mode mode;
        public bool forceNicePass;
        public bool forceIntercept;

        /// <summary>
        /// Base version excludes nobody. FindReceiver skips any teammate for whom an override
        /// returns true, in both its angle search and its nearest-teammate fallback.
        /// </summary>
        virtual protected bool AdditionalCondition(float distance)
        {
            return false;
        }

        /// <summary>
        /// A set m_Hook_Initialize replaces the body and its first return value becomes the result.
        /// Otherwise initialization only runs m_Fix_Initialize and reports success.
        /// </summary>
        public override bool Initialize()
        {
            if (m_Hook_Initialize != null)
            {
                return System.Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);
            }

            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(this);
            }

            return true;
        }

        /// <summary>
        /// Every m_Hook_/m_Fix_ pair in this class follows one pattern. A non-null hook is called
        /// instead of the C# body, and its first return value (or none) is used. A non-null fix is
        /// called first, its return value is discarded, and the C# body then runs as usual.
        /// </summary>
        static LuaInterface.LuaFunction m_Hook_Initialize = null;
        static LuaInterface.LuaFunction m_Fix_Initialize = null;

        /// <summary>
        /// On cancellation only the server acts. It asks for the pass to be cancelled when this
        /// character still owns the ball, so a pass whose ball already left is not undone.
        /// </summary>
        public override void OnCancelation()
        {
            if (m_Hook_OnCancelation != null)
            {
                m_Hook_OnCancelation.Call(this);
                return;
            }

            if (m_Fix_OnCancelation != null)
            {
                m_Fix_OnCancelation.Call(this);
            }

            if (!server)
            {
                return;
            }

            // A PassCancelReq carrying only this character's ID is sent under message ID 11000.
            if (ball.IsOwner(charID))
            {
                PassCancelReq request = new PassCancelReq();
                request.charID = this.charID;
                Messenger.Send<PassCancelReq>(11000u, request);
            }
        }

        static LuaInterface.LuaFunction m_Hook_OnCancelation = null;
        static LuaInterface.LuaFunction m_Fix_OnCancelation = null;

        /// <summary>
        /// When the pass animation finishes, the server moves the character back to CharacterMove
        /// through the skill transition. A client instead writes a local Dribble state with the
        /// "Move" mecanim and clears look and mark targets.
        /// </summary>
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

            if (server)
            {
                skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
            }
            else
            {
                // CharacterState is edited in place and then handed to SetCharacterState, so every
                // field not reset here keeps its pass-time value.
                CharacterState state = this.character.state;
                state.behaviour = CharacterBehaviour.ID.Dribble;
                state.time = GameTime.local;
                state.lookTarget = 0u;
                state.markTarget = 0u;
                state.charanim = null;
                state.mecanim = "Move";
                character.SetCharacterState(state);
            }
        }

        static LuaInterface.LuaFunction m_Hook_OnAnimEnd = null;
        static LuaInterface.LuaFunction m_Fix_OnAnimEnd = null;

        /// <summary>
        /// Returns the chosen teammate, or null when no teammate passes IsReceiverInGoodCondition
        /// and AdditionalCondition. With a move input the pick favours direction; otherwise, or
        /// when the direction search finds nobody, it falls back to the nearest teammate.
        /// </summary>
        virtual protected Character FindReceiver(Character passer)
        {
            if (m_Hook_FindReceiver != null)
            {
                return m_Hook_FindReceiver.Call(this, passer)[0] as Character;
            }

            if (m_Fix_FindReceiver != null)
            {
                m_Fix_FindReceiver.Call(this, passer);
            }

            // Starting values beyond any real result (angles are at most 180 and distances on
            // court are far below 10000), so the first qualifying teammate always becomes the
            // initial pick.
            float minAngle = 360f;
            float minDistance = 10000f;

            bool hasMoveInput = false;
            Vector3 passerForward = Vector3.zero;
            // An input whose squared length exceeds 0.1 (length above about 0.32) counts as
            // aiming; smaller stick deflections use the body's facing instead.
            if (passer.input.move.sqrMagnitude > .1f)
            {
                hasMoveInput = true;
                passerForward = passer.input.move;
            }
            else
            {
                hasMoveInput = false;
                passerForward = passer.transform.forward;
            }

            float passerYaw = passer.state.yaw;

            Character receiver = null;
            // GetAllByTeam includes the passer, which the loops skip by reference.
            List<Character> characters = Character.GetAllByTeam(passer.team);
            // Direction search: the teammate whose ground direction makes the smallest angle with
            // the input wins. With input (0,0,1), a teammate at (3,0,3) from the passer is 45° off
            // and beats one at (0,0,-5), which is 180° off.
            if (hasMoveInput)
            {
                for (int i = 0; i < characters.Count; i++)
                {
                    Character curCharacter = characters[i];

                    if (curCharacter == passer)
                    {
                        continue;
                    }

                    if (!IsReceiverInGoodCondition(curCharacter))
                    {
                        continue;
                    }

                    // Once the current pick has giveMeTheBall set, teammates without it are
                    // skipped. A teammate with it still has to beat the pick on angle or distance
                    // to replace it, so the result depends on list order.
                    if (receiver != null)
                    {
                        if (receiver.state.giveMeTheBall)
                        {
                            if (!curCharacter.state.giveMeTheBall)
                            {
                                continue;
                            }
                        }
                    }


                    // Heights are flattened so that a jumping teammate does not change the angle
                    // or distance.
                    Vector3 curPosition = passer.position;
                    curPosition.y = 0f;
                    Vector3 targetPosition = curCharacter.position;
                    targetPosition.y = 0f;

                    Vector3 offsetPosition = targetPosition - curPosition;
                    offsetPosition = offsetPosition.YZero().normalized;

                    float distance = Vector3.Distance(targetPosition, curPosition);
                    float angle = Vector3.Angle(passerForward, offsetPosition);

                    if (AdditionalCondition(distance))
                    {
                        continue;
                    }

                    if (angle < minAngle)
                    {
                        receiver = curCharacter;
                        minAngle = angle;
                        passerYaw = offsetPosition.Yaw();
                    }
                }
            }

            // Also reached after a direction search that found nobody, so a bad aim falls back to
            // the closest open teammate rather than no pass.
            if (receiver == null)
            {
                for (int i = 0; i < characters.Count; i++)
                {
                    Character curCharacter = characters[i];

                    if (curCharacter == passer)
                    {
                        continue;
                    }

                    if (!IsReceiverInGoodCondition(curCharacter))
                    {
                        continue;
                    }

                    if (receiver != null)
                    {
                        if (receiver.state.giveMeTheBall)
                        {
                            if (!curCharacter.state.giveMeTheBall)
                            {
                                continue;
                            }
                        }
                    }

                    Vector3 curPosition = passer.position;
                    curPosition.y = 0f;
                    Vector3 targetPosition = curCharacter.position;
                    targetPosition.y = 0f;

                    float distance = Vector3.Distance(targetPosition, curPosition);
                    if (AdditionalCondition(distance))
                    {
                        continue;
                    }

                    // Strict less-than keeps the earlier teammate in the list on equal distances.
                    if (distance < minDistance)
                    {
                        Vector3 offsetPosition = targetPosition - curPosition;
                        offsetPosition = offsetPosition.YZero().normalized;

                        minDistance = distance;
                        receiver = curCharacter;
                        passerYaw = offsetPosition.Yaw();
                    }
                }
            }

            return receiver;
        }

        static LuaInterface.LuaFunction m_Hook_FindReceiver = null;
        static LuaInterface.LuaFunction m_Fix_FindReceiver = null;

        /// <summary>
        /// Decides the pass type and returns, through out parameters, the receiver's signed angle
        /// relative to the passer's facing and the ground distance. The rules are checked in order:
        /// baseball behaviour, long distance (over 8), a found intercepter for the plain Pass
        /// behaviour, a defender in the lane, then the receiver's angle.
        /// </summary>
        virtual protected FB.BallBehaviour.PassType SelectPassType(Character sender, Character receiver, out float receiverAngle, out float distance)
        {
            if (m_Hook_SelectPassType != null)
            {
                // The hook must return three values: the pass type, then the angle and the
                // distance.
                object[] objs = m_Hook_SelectPassType.Call(this, sender, receiver);
                receiverAngle = System.Convert.ToSingle(objs[1]);
                distance = System.Convert.ToSingle(objs[2]);

                return (FB.BallBehaviour.PassType)objs[0];
            }

            if (m_Fix_SelectPassType != null)
            {
                m_Fix_SelectPassType.Call(this, sender, receiver);
            }
            receiverAngle = GetReceiverAngle(receiver.position);
            Vector3 dir = receiver.m_vDest;
            dir.y = 0;
            distance = Vector3.Distance(sender.position.YZero(), receiver.position.YZero());

            // Baseball passes take priority even over long distance, so a BaseballPass subclass
            // never gets OVERHEAD from this method.
            if (charBehavID == CharacterBehaviour.ID.BaseballPass)
            {
                return BallBehaviour.PassType.BASEBALL;
            }
            else if (isLongDistance(distance))
            {
                return BallBehaviour.PassType.OVERHEAD;
            }
            else if (charBehavID == CharacterBehaviour.ID.Pass &&
                isFoundIntercepter)
            {
                return BallBehaviour.PassType.CHEST;
            }
            else
            {
                List<Character> awayPlayers = Character.GetAwayTeam();
                for (int i = 0; i < awayPlayers.Count; ++i)
                {
                    Character awayPlayer = awayPlayers[i];

                    float distanceFromSender2AwayPlayer = Vector3.Distance(sender.position.YZero(), awayPlayer.position.YZero());
                    Vector3 senderToReceiver = receiver.position - sender.position;
                    Vector3 senderToAwayPlayer = awayPlayer.position - sender.position;
                    float receiverAngle2 = Vector3.Angle(senderToReceiver.YZero(), senderToAwayPlayer.YZero());

                    // Lane check for passes longer than 4 m. If an away-team player stands within
                    // shortDistance of the passer and less than 30° off the pass line, the ball is
                    // lobbed. Example: receiver 6 m away, defender 3 m from the passer at 20°
                    // gives OVERHEAD; at 40° it does not.
                    if (distance > 4f && distanceFromSender2AwayPlayer < shortDistance &&
                        receiverAngle2 < LIMIT_PASS_ANGLE)
                    {
                        return BallBehaviour.PassType.OVERHEAD;
                    }
                }

                // Only receivers almost directly behind the passer (more than 160° either way) get
                // a bounce pass; all other remaining cases are chest passes.
                if (Mathf.Abs(receiverAngle) > 160)
                {
                    return BallBehaviour.PassType.BOUND;
                }
                else
                {
                    return BallBehaviour.PassType.CHEST;
                }
            }
        }

        static LuaInterface.LuaFunction m_Hook_SelectPassType = null;
        static LuaInterface.LuaFunction m_Fix_SelectPassType = null;

        /// <summary>
        /// Maps pass type, receiver angle and ball level to a character animation name. It also
        /// reports through isTurn whether the passer should rotate to face the receiver.
        /// m_bIsMovePass switches between standing names (partly random via the Get*Anim helpers)
        /// and passrun_ names.
        /// </summary>
        virtual protected string SelectPassAnimation(BallBehaviour.PassType passType, float receiverAngle, int level, out bool isTurn, Character character)
        {
            string anim = GetPassChestAnim();

            if (m_bIsMovePass)
            {
                anim = "passrun_chest";
            }
            // Turning is the default and stays on for BASEBALL, OVERHEAD and SHORTPASS. Side and
            // back passes set it off so the passer throws without rotating.
            isTurn = true;

            // For every other type, including CHEST, BOUND and ALLEYOOP, a receiver between 90°
            // and 160° to either side gets a back-hand animation and the method returns before the
            // type-specific switch.
            if (passType != BallBehaviour.PassType.BASEBALL &&
                passType != BallBehaviour.PassType.OVERHEAD &&
                passType != BallBehaviour.PassType.SHORTPASS)
            {
                isTurn = false;
                if (receiverAngle > 90f && receiverAngle < 160f)
                {

                    if (m_bIsMovePass)
                    {
                        anim = "passrun_back_right";
                    }
                    else
                    {
                        if (!m_bIsMovePass)
                        {
                            anim = GetPassBackRightAnim();

                        }
                    }
                    return anim;
                }

                if (receiverAngle < -90f && receiverAngle > -160f)
                {
                    if (m_bIsMovePass)
                    {
                        anim = "passrun_back_left";
                    }
                    else
                    {
                        if (!m_bIsMovePass)
                        {
                            anim = GetPassBackLeftAnim();
                        }
                    }
                    return anim;
                }
            }
            

            // Types absent from this switch, such as SHORTPASS, keep the default chest animation
            // picked at the top.
            switch (passType)
            {
                case BallBehaviour.PassType.CHEST:
                    // Chest passes beyond 45° to either side use the side animations without
                    // turning. Within ±45° the plain chest animation is used, and isTurn stays
                    // true so the passer faces the receiver.
                    if (receiverAngle < -45f)
                    {
                        if (m_bIsMovePass)
                        {
                            anim = "passrun_chest_left";
                            isTurn = false;
                        }
                        else
                        {
                            if (!m_bIsMovePass)
                            {
                                anim = GetPassChestLeftAnim();
                                isTurn = false;
                            }
                        }
                    }
                    else if (receiverAngle > 45f)
                    {
                        if (m_bIsMovePass)
                        {
                            anim = "passrun_chest_right";
                            isTurn = false;
                        }
                        else
                        {
                            if (!m_bIsMovePass)
                            {
                                anim = GetPassChestRightAnim();
                                isTurn = false;
                            }
                        }
                    }
                    else
                    {
                        if (m_bIsMovePass)
                        {
                            anim = "passrun_chest";
                        }
                        else
                        {
                            if (!m_bIsMovePass)
                            {
                                anim = GetPassChestAnim();
                            }
                        }
                    }

                    // Level comes from the ball animation name in GetPassData. At level 1 or
                    // below, standing looked chest passes become short variants: "pass_chest"
                    // first loses "_chest" to give "pass", then becomes "pass_short", while
                    // "pass_left" becomes "pass_short_left". No-look and running names are left
                    // unchanged.
                    if (level <= 1)
                    {
                        if (
                            anim != "pass_nolook_chest" &&
                            anim != "pass_nolook_chest_left" &&
                            anim != "pass_nolook_chest_right" && !m_bIsMovePass)
                        {
                            if (anim == "pass_chest")
                            {
                                anim = anim.Replace("_chest", string.Empty);
                            }

                            anim = anim.Replace("pass", "pass_short");
                        }
                    }
                    else if (level >= 13)
                    {
                        // Level 13 or above always uses the overhead animation with turning. This
                        // only changes the returned animation; the passType parameter is a local
                        // copy, so the caller's pass type is not updated.
                        passType = BallBehaviour.PassType.OVERHEAD;
                        anim = "pass_overhead";
                        isTurn = true;
                    }
                    break;
                case BallBehaviour.PassType.BOUND:

                    // Bound passes never turn. Angles in (120, 160] or [-160, -120) get back-side
                    // animations, and anything else gets the straight back animation. A BOUND
                    // chosen by SelectPassType always has |angle| above 160, so it lands in the
                    // straight back case.
                    isTurn = false;

                    float firstConeStart = 120.0f;
                    float firstConeEnd = 160.0f;
                    float secondConeRight = -120.0f;
                    float secondConeLeft = -160.0f;

                    if (receiverAngle > firstConeStart && receiverAngle <= firstConeEnd)
                    {
                        if (m_bIsMovePass)
                        {
                            anim = "passrun_back_right";
                        }
                        else
                        {
                            if (!m_bIsMovePass)
                            {
                                anim = GetPassBackRightAnim();
                            }
                        }
                    }
                    else if (receiverAngle < secondConeRight && receiverAngle >= secondConeLeft)
                    {
                        if (m_bIsMovePass)
                        {
                            anim = "passrun_back_left";
                        }
                        else
                        {
                            if (!m_bIsMovePass)
                            {
                                anim = GetPassBackLeftAnim();

                            }
                        }
                    }
                    else
                    {
                        if (m_bIsMovePass)
                        {
                            anim = "passrun_back";
                        }
                        else
                        {
                            if (!m_bIsMovePass)
                            {
                                anim = GetPassBackAnim();

                            }
                        }
                    }

                    // For bounce passes a low level leaves the animation unchanged; only level 13
                    // or above switches to the overhead animation.
                    if (level <= 1)
                    {

                    }
                    else if (level >= 13)
                    {
                        passType = BallBehaviour.PassType.OVERHEAD;
                        anim = "pass_overhead";
                        isTurn = true;
                    }
                    break;
                case BallBehaviour.PassType.OVERHEAD:
                    anim = "pass_overhead";
                    break;
                case BallBehaviour.PassType.ALLEYOOP:
                    anim = "pass_alleyoop";
                    break;
                case BallBehaviour.PassType.BASEBALL:
                    anim = "pass_baseball";
                    break;
            }

            return anim;
        }

        /// <summary>
        /// Miss chance in percent: 50 - (distance - 8) * 10 - (jump * 0.4 + pass * 0.2). Example:
        /// distance 10, jump 50 and pass 50 give 50 - 20 - 30 = 0.
        /// </summary>
        private bool hasFailed(float distance)
        {
            if (m_Hook_hasFailed != null)
            {
                return System.Convert.ToBoolean(m_Hook_hasFailed.Call(this, distance)[0]);
            }

            if (m_Fix_hasFailed != null)
            {
                m_Fix_hasFailed.Call(this, distance);
            }

            float percentMiss = 50f - (distance - 8f) * 10f - (
                character.stat.data.jump * .4f +
                character.stat.data.pass * .2f);
            bool failed = RandomEx.Percent(percentMiss);
            return failed;
        }

        static LuaInterface.LuaFunction m_Hook_hasFailed = null;
        static LuaInterface.LuaFunction m_Fix_hasFailed = null;

        /// <summary>
        /// Returns the name of a ball flight animation for the pass type and distance. It also
        /// stores that animation's duration in character.m_fBallDuration, or 0 when nothing is
        /// found, in which case it returns an empty string.
        /// </summary>
        virtual protected string FindBallAnimation(float distance, BallBehaviour.PassType passType = BallBehaviour.PassType.CHEST)
        {
            BallBehaviour.Type type = BallBehaviour.Type.PASS_CHEST;
            switch (passType)
            {
                case BallBehaviour.PassType.CHEST:
                    type = BallBehaviour.Type.PASS_CHEST;
                    break;
                case BallBehaviour.PassType.BOUND:
                    type = BallBehaviour.Type.PASS_BOUND;
                    break;
                case BallBehaviour.PassType.OVERHEAD:
                    type = BallBehaviour.Type.PASS_OVERHEAD;
                    break;
                case BallBehaviour.PassType.ALLEYOOP:
                    type = BallBehaviour.Type.PASS_ALLEYOOP;
                    break;
                // Baseball passes share the chest ball flight category.
                case BallBehaviour.PassType.BASEBALL:
                    type = BallBehaviour.Type.PASS_CHEST;
                    break;
            }

            // The passer's intercept range, derived from the pass stat, is subtracted from the
            // distance before the lookup, and the result is clamped to [2, 8]. Example: distance
            // 12 with a range of 3 gives 9, clamped to 8; distance 3 with a range of 2 gives 1,
            // clamped to 2.
            float interceptLimit = (stat.passRow.min + stat.data.pass * stat.passRow.growthPerOne) * stat.passRow.pass_defRangeGrowth;
            float min = distance - interceptLimit;
            min = Mathf.Clamp(min, 2f, 8f);
            BallAnimation ball = BallAnimation.PassBallFind(type, min);
            // Falls back to the "pass_G8" ball animation when the type and distance lookup finds
            // nothing.
            if (ball == null)
            {
                ball = BallAnimation.Find("pass_G8");
                if (!ball)
                {
                    this.character.m_fBallDuration = 0f;
                    return string.Empty;
                }
            }

            character.m_fBallDuration = ball.duration;
            return ball.name;
        }

        /// <summary>
        /// Transforms the receiver position into the passer's local frame (ground position and
        /// state yaw) and returns its yaw. SelectPassAnimation treats positive values as the right
        /// side and negative values as the left.
        /// </summary>
        private float GetReceiverAngle(Vector3 receiverPosition)
        {
            if (m_Hook_GetReceiverAngle != null)
            {
                return System.Convert.ToSingle(m_Hook_GetReceiverAngle.Call(this, receiverPosition)[0]);
            }

            if (m_Fix_GetReceiverAngle != null)
            {
                m_Fix_GetReceiverAngle.Call(this, receiverPosition);
            }

            Vector3 directionBaseInCurCharacter = VectorEx.WorldToLocalPoint(character.position.YZero(), character.state.yaw, receiverPosition);
            float angle = directionBaseInCurCharacter.Yaw();

            return angle;
        }

        static LuaInterface.LuaFunction m_Hook_GetReceiverAngle = null;
        static LuaInterface.LuaFunction m_Fix_GetReceiverAngle = null;

        /// <summary>
        /// Builds the PassData for a receiver. Each step feeds the next: pass type, then ball
        /// animation, then level parsed from its name, then character animation, then facing, then
        /// the ball_out event timing and release position. Before calling, CheckInterCept must
        /// already have run, because SelectPassType reads isFoundIntercepter.
        /// </summary>
        protected virtual PassData GetPassData(Character receiver)
        {
            if (m_Hook_GetPassData != null)
            {
                return (PassData)m_Hook_GetPassData.Call(this, receiver)[0];
            }

            if (m_Fix_GetPassData != null)
            {
                m_Fix_GetPassData.Call(this, receiver);
            }

            PassData data = new PassData();

            float receiverAngle = 0f;
            float distance = 0f;
            data.type = SelectPassType(character, receiver, out receiverAngle, out distance);
            data.ballAnim = FindBallAnimation(distance, data.type);

            // The level is the number after the first "G" in the ball animation name. It runs to
            // the last underscore when the name has more than one, otherwise to the end. "pass_G8"
            // gives 8, and a name like "pass_G12_b" gives 12. An empty name has no "G" and leaves
            // level at 0.
            int index = data.ballAnim.IndexOf("G");
            if (index != -1)
            {
                int substringLength = data.ballAnim.LastIndexOf("_") != data.ballAnim.IndexOf("_") ? data.ballAnim.LastIndexOf("_") - (index + 1) : data.ballAnim.Length - (index + 1);
                var substring = data.ballAnim.Substring(index + 1, substringLength);
                data.level = int.Parse(substring);
            }
            data.isTurn = false;
            data.charAnim = SelectPassAnimation(data.type, receiverAngle, data.level, out data.isTurn, character);
            float lookYaw = (receiver.position - this.position).Yaw();
            // Turning animations face the receiver directly; others keep the current yaw so the
            // side or back animation throws the ball off-axis.
            data.lookYaw = data.isTurn ? lookYaw : state.yaw;

            // The "ball_out" event of the chosen animation fixes when the ball leaves the hand.
            // Its time is stored on the character for SetPassBallState, and as an absolute time in
            // startTime.
            CharacterAnimation.Event evt = AnimEvent(data.charAnim, "ball_out");
            character.m_fBallOutTime = evt.time;
            data.startTime = GameTime.local + evt.time;
            // The release point is the event's root and ball offsets rotated by the facing yaw and
            // placed at the passer's ground position, so it matches where the animation's hand is
            // at release.
            data.startPos = this.position.YZero().LocalToWorldPoint(data.lookYaw, evt.rootPosition + evt.ballPosition);

            data.isLongPass = isLongDistance(distance);

            UIStatisticInfo.Text("passDistance", distance);


            return data;
        }

        static LuaInterface.LuaFunction m_Hook_GetPassData = null;
        static LuaInterface.LuaFunction m_Fix_GetPassData = null;

        /// <summary>
        /// Stamps the real release time as now plus the ball_out offset from GetPassData. Nothing
        /// is stamped when the ball's next state is a steal or physics.
        /// </summary>
        public virtual void SetPassBallState(PassData passData, Character receiver)
        {
            if (m_Hook_SetPassBallState != null)
            {
                m_Hook_SetPassBallState.Call(this, passData, receiver);
                return;
            }

            if (m_Fix_SetPassBallState != null)
            {
                m_Fix_SetPassBallState.Call(this, passData, receiver);
            }

            if (!CheckNextBallState())
            {
                return;
            }
            this.character.m_fRealBallOutTime = this.character.m_fBallOutTime + GameTime.local;
        }

        static LuaInterface.LuaFunction m_Hook_SetPassBallState = null;
        static LuaInterface.LuaFunction m_Fix_SetPassBallState = null;

        /// <summary>
        /// Static helper that predicts where a pass animation releases the ball for any sender. It
        /// faces the receiver only when the sender has a look target. An unknown animation falls
        /// back to "pass_chest", and the receiver's position is returned if neither exists for the
        /// body shape.
        /// </summary>
        public static Vector3 GetStartPosition(Character sender, Character receiver, string charAnim)
        {
            if (m_Hook_GetStartPosition != null)
            {
                return (Vector3)m_Hook_GetStartPosition.Call(sender, receiver, charAnim)[0];
            }

            if (m_Fix_GetStartPosition != null)
            {
                m_Fix_GetStartPosition.Call(sender, receiver, charAnim);
            }

            float yaw = (receiver.position - sender.position).Yaw();
            float lookYaw = sender.state.lookTarget != 0u ? yaw : sender.state.yaw;
            CharacterAnimation ch = CharacterAnimation.Find(sender.table.bodyShape, charAnim);
            if (ch == null)
            {
                ch = CharacterAnimation.Find(sender.table.bodyShape, "pass_chest");
            }

            if (ch != null)
            {
                var evt = ch.FindEvent("ball_out");
                if (evt == null)
                {
                }
                return sender.position.YZero().LocalToWorldPoint(lookYaw, evt.rootPosition + evt.ballPosition);
            }
            return receiver.transform.position;
        }

        static LuaInterface.LuaFunction m_Hook_GetStartPosition = null;
        static LuaInterface.LuaFunction m_Fix_GetStartPosition = null;

        /// <summary>
        /// Decides whether a long pass reaches the receiver. Only StartSinglePass calls it, for
        /// long overhead passes without an intercepter. A false result makes the receiver fail the
        /// catch.
        /// </summary>
        public bool CheckLongPassSuccess(Character receiver)
        {
            if (m_Hook_CheckLongPassSuccess != null)
            {
                return System.Convert.ToBoolean(m_Hook_CheckLongPassSuccess.Call(this, receiver)[0]);
            }

            if (m_Fix_CheckLongPassSuccess != null)
            {
                m_Fix_CheckLongPassSuccess.Call(this, receiver);
            }

            Vector3 curCharacter = character.transform.position;
            curCharacter.y = 0;
            Vector3 receivedTargetCharacter = receiver.transform.position;
            receivedTargetCharacter.y = 0;

            float distance = Vector3.Distance(curCharacter, receivedTargetCharacter);

            float limit = passRow.pass_resFail;

            float passDefFailBase = jumpRow.min;
            // Example with hypothetical table values: pass_defFailProb 0.3, pass_setLongPass 8 and
            // pass_failPerMeter 0.05 at 12 m add 0.2. Stat reductions totalling 0.15 then leave
            // 0.35, a 35% fail roll.
            float distanceFailGrowth = (distance - passRow.pass_setLongPass) * passRow.pass_failPerMeter;

            float jumpFailGrowth = (jumpRow.min + receiver.stat.data.jump * jumpRow.growthPerOne) * jumpRow.pass_resFail;
            float passFailGrowth = (passRow.min + character.stat.data.pass * passRow.growthPerOne) * passRow.pass_resFail;

            // The fail chance grows per metre beyond pass_setLongPass. It falls with the
            // receiver's jump stat and the passer's pass stat, and the sum is turned into a
            // percent below. Success is returned when the fail roll misses.
            float passDefFailProb = passRow.pass_defFailProb + distanceFailGrowth - (jumpFailGrowth + passFailGrowth);

            float percent = passDefFailProb * 100f;

            bool res = !RandomEx.Percent(percent);

            return res;
        }

        static LuaInterface.LuaFunction m_Hook_CheckLongPassSuccess = null;
        static LuaInterface.LuaFunction m_Fix_CheckLongPassSuccess = null;

        /// <summary>
        /// A nice pass needs the receiver in [3, 8) metres and no opposing player within passRange
        /// of the receiver, where the range shrinks as the passer's pass stat grows. In single play
        /// a stat-based roll must also succeed; in multiplayer passing the position checks is
        /// enough.
        /// </summary>
        virtual protected bool CheckNicePass(Character receiver)
        {
            if (m_Hook_CheckNicePass != null)
            {
                return System.Convert.ToBoolean(m_Hook_CheckNicePass.Call(this, receiver)[0]);
            }

            if (m_Fix_CheckNicePass != null)
            {
                m_Fix_CheckNicePass.Call(this, receiver);
            }

            float distance = Vector3.Distance(position.YZero(), receiver.position.YZero());

            if (isLongDistance(distance))
            {
                return false;
            }

            bool pass = true;

            Vector3 curCharacter = character.transform.position;
            curCharacter.y = 0;
            Vector3 receivedTargetCharacter = receiver.transform.position;
            receivedTargetCharacter.y = 0;

            float distance_CurCharacter_to_ReceivedTargetCharacter = Vector3.Distance(curCharacter, receivedTargetCharacter);

            // Example with hypothetical table values: nicepass_defInvokeRange 2.5 and
            // nicepass_rangeDecrease 0.01 with pass 50 give a 2.0 m clear zone around the
            // receiver.
            float passRange = NICE_PASS_MIN_DIST;
            float passValue = character.stat.data.pass;
            if (distance_CurCharacter_to_ReceivedTargetCharacter >= (NICE_PASS_MIN_DIST) &&
                distance_CurCharacter_to_ReceivedTargetCharacter < NICE_PASS_MAX_DIST)
            {
                if (passRow != null)
                {
                    passRange = passRow.nicepass_defInvokeRange - (passValue * passRow.nicepass_rangeDecrease);
                    List<Character> listOpponent = Character.GetAll();

                    for (int i = 0; i < listOpponent.Count; i++)
                    {
                        Character opponent = listOpponent[i];
                        // Every character not on the attacking team counts as a defender here,
                        // unlike CheckInterCept, which compares team IDs.
                        if (!opponent.IsAttackTeam())
                        {
                            Vector3 position = opponent.transform.position;
                            position.y = 0;
                            float distance_ReceivedTargetCharacter_to_OpponentCharacter = Vector3.Distance(receivedTargetCharacter, position);

                            if (passRange > distance_ReceivedTargetCharacter_to_OpponentCharacter)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            else
            {
                return false;
            }

            if (GameModeHelper.singlePlay)
            {
                float passBuff = character.GetApplySpecificStat(MentorBehaviour.ID.NicePassPrb, 0f);
                float passCorrect = character.GetApplySpecificStat(MentorBehaviour.ID.NicePassAbs, 0f);
                // The 0.01 factor applies only to the growth term. Example: min 0.1, pass 60 and
                // growth 0.5 give 0.4; a 0.25 buff gives 0.5, and a 0.05 flat bonus gives 0.55,
                // which becomes 55 percent.
                float nicePassProb = passRow.min + (character.stat.data.pass * passRow.growthPerOne * 0.01f);
                float nicePassGrowthRatio = nicePassProb * (1f + passBuff) + passCorrect;
                nicePassGrowthRatio *= 100f;
                pass = RandomEx.Percent(nicePassGrowthRatio);
            }
            return pass;
        }

        static LuaInterface.LuaFunction m_Hook_CheckNicePass = null;
        static LuaInterface.LuaFunction m_Fix_CheckNicePass = null;

        /// <summary>
        /// Finds the opponent closest to the pass line who could take the ball, records it in
        /// InterCepterID and IntercepterBehavID, then decides whether the intercept happens. A
        /// fever catch succeeds outright. A normal intercept is rejected on cooldown or for a long
        /// pass, and otherwise rolled with a floor of 5 percent.
        /// </summary>
        virtual protected bool CheckInterCept(Character receiver)
        {
            if (m_Hook_CheckInterCept != null)
            {
                return System.Convert.ToBoolean(m_Hook_CheckInterCept.Call(this, receiver)[0]);
            }

            if (m_Fix_CheckInterCept != null)
            {
                m_Fix_CheckInterCept.Call(this, receiver);
            }

            bool isCollide = false;
            Vector3 curCharacter = character.transform.position;
            curCharacter.y = 0;
            Vector3 receivedCharacter = receiver.transform.position;
            receivedCharacter.y = 0;

            // Starts far above any reachable perpendicular distance, so the first qualifying
            // opponent becomes the candidate and later ones replace it only when strictly closer
            // to the line.
            float nMinDist = 10000;

            List<Character> listOpponent = Character.GetAll();
            for (int i = 0; i < listOpponent.Count; i++)
            {
                Character characterOpponent = listOpponent[i];
                if (characterOpponent == null)
                    continue;
                if (characterOpponent.team == character.team)
                    continue;
                Vector3 curCharacterOpponent = characterOpponent.transform.position;
                curCharacterOpponent.y = 0;
                // Opponents with an enabled pending fever catch use a separate test. They must be
                // within FeverInterceptCatch.interceptRadius of the line and not behind either end
                // (both dot products non-negative). Behaviours listed in
                // EXCEPT_BEHAV_FEVER_INTERCEPT cannot be fever-caught.
                if (characterOpponent.pendingBehaviourInTime.behaviour == CharacterBehaviour.ID.FeverInterceptCatch && characterOpponent.pendingBehaviourInTime.isEnabled())
                {
                    bool isExit = false;
                    for (int j = 0; j < Define.EXCEPT_BEHAV_FEVER_INTERCEPT.Count; ++j)
                    {
                        if (charBehavID == Define.EXCEPT_BEHAV_FEVER_INTERCEPT[j])
                        {
                            isExit = true;
                            break;
                        }
                    }

                    if (isExit)
                        continue;



                    float fDistPointToLine = GetDistPointToLine(curCharacterOpponent, curCharacter, receivedCharacter);

                    Vector3 charToReceiverDir = receivedCharacter - curCharacter;  //캐릭터에서 리시버쪽으로 향하는 벡터 얻음
                    Vector3 charToOpponentDir = curCharacterOpponent - curCharacter; //캐릭터에서 상대쪽 향하는 벡터 얻음

                    Vector3 receiverToCharDir = curCharacter - receivedCharacter;  
                    Vector3 receiverToOpponentDir = curCharacterOpponent - receivedCharacter;

                    bool isParallax = fDistPointToLine > FeverInterceptCatch.interceptRadius ||
                            Vector3.Dot(charToReceiverDir, charToOpponentDir) < 0 || Vector3.Dot(receiverToCharDir, receiverToOpponentDir) < 0;
                    if (isParallax)
                        continue;


                    // The same opponent is re-tested by the normal rule below. Because its
                    // distance is unchanged, the strict comparison keeps the fever result instead
                    // of overwriting it.
                    if (nMinDist > fDistPointToLine)
                    {
                        nMinDist = fDistPointToLine;
                        InterCepterID = characterOpponent.charID;
                        IntercepterBehavID = CharacterBehaviour.ID.FeverInterceptCatch;

                        isCollide = true;
                    }
                }
                else
                {
                    // Opponents without a fever catch are ignored entirely when this behaviour
                    // appears in EXCEPT_BEHAV_INTERCEPT.
                    bool isContinue = false;
                    for (int j = 0; j < Define.EXCEPT_BEHAV_INTERCEPT.Count; ++j)
                    {
                        if (charBehavID == Define.EXCEPT_BEHAV_INTERCEPT[j])
                        {
                            isContinue = true;
                            break;
                        }
                    }

                    if (isContinue)
                        continue;
                }

                float nComputeLen = Vector3.Distance(curCharacter, curCharacterOpponent);

                // A normal intercept needs the opponent more than 2 m from the passer and a
                // perpendicular distance in (0, Intercept.interceptRadius]. GetDistPointToLine
                // returns 0 when the foot of the perpendicular is outside the segment, so those
                // opponents fail the greater-than-zero test.
                if (nComputeLen > 2)
                {
                    float fDistPointToLine = GetDistPointToLine(curCharacterOpponent, curCharacter, receivedCharacter);

                    if (fDistPointToLine <= Intercept.interceptRadius && fDistPointToLine > 0 && nMinDist > fDistPointToLine)
                    {
                        nMinDist = fDistPointToLine;
                        InterCepterID = characterOpponent.charID;
                        IntercepterBehavID = CharacterBehaviour.ID.Intercept;

                        isCollide = true;
                    }
                }
            }

            if (isCollide)
            {
                Character interCepter = Character.GetByID(InterCepterID);
                if (interCepter != null)
                {
                    if (IntercepterBehavID == CharacterBehaviour.ID.FeverInterceptCatch)
                    {
                        return true;
                    }

                    // 가로챌 수 있는 캐릭터가 있다면
                    // 가로채기에 대한 쿨다운 및 패스 확률도 체크해 줍시다
                    if (interCepter.skill.cooldownTime.IsWaitingCooldown(CharacterBehaviour.ID.Intercept))
                    {
                        // InterCepterID and IntercepterBehavID stay set even when this returns
                        // false, so callers that read them afterwards still see the rejected
                        // candidate.
                        return false;
                    }

                    float distance = Vector3.Distance(this.position.YZero(), receiver.position.YZero());

                    if (isLongDistance(distance))
                    {
                        return false;
                    }


                    // 수비자 - 상대팀에 따라 인센티브 정도를 다르게 적용함
                    float stealBuffIntercepterTeamDependant = interCepter.GetApplySpecificStat(MentorBehaviour.ID.InterceptPrb, 0f);
                    // The defender's chance is its steal stat growth scaled by a relative buff
                    // plus an absolute bonus; the passer's defence mirrors this with the pass
                    // stat.
                    float stealCorrectIntercepterTeamDependant = interCepter.GetApplySpecificStat(MentorBehaviour.ID.InterceptAbs, 0f);
                    float interceptProbByStealRow = (stealRow.min + interCepter.stat.data.steal * stealRow.growthPerOne) * stealRow.intercept_probGrowth;
                    float interceptProb = interceptProbByStealRow * (1f + stealBuffIntercepterTeamDependant) + stealCorrectIntercepterTeamDependant;

                    // 패싱팀 - 상대팀에 따라 디폴트 정책을 다르게 설정
                    float passDefBuffPasserTeamDependant = character.GetApplySpecificStat(MentorBehaviour.ID.InterceptDefencePrb, 0f);
                    float passDefCorrectPasserTeamDependant = character.GetApplySpecificStat(MentorBehaviour.ID.InterceptDefenceAbs, 0f);
                    float passDefProbByPassRow = (passRow.min + character.stat.data.pass * passRow.growthPerOne) * passRow.intercept_probGrowth;
                    float passDefProb = passDefProbByPassRow * (1f + passDefBuffPasserTeamDependant) + passDefCorrectPasserTeamDependant;

                    // Table base, plus the defender's chance, minus the passer's defence. Example:
                    // 0.2 + 0.15 - 0.1 = 0.25, which becomes 25 percent. A negative sum is lifted
                    // to 5 percent.
                    float passDefInterceptProb = passRow.pass_defInterceptProb + interceptProb - passDefProb;

                    passDefInterceptProb *= 100f;
                    // 기왕 잡힐거 슛한 공을 잡기엔 부담이기 때문에 패스가 잡힐 확률을 좀 더 높여준다
                    passDefInterceptProb = Mathf.Max(5.0f, passDefInterceptProb);
                    bool res = RandomEx.Percent(passDefInterceptProb);

                    return res;
                }
            }

            return false;
        }

        static LuaInterface.LuaFunction m_Hook_CheckInterCept = null;
        static LuaInterface.LuaFunction m_Fix_CheckInterCept = null;

        /// <summary>
        /// Distance from vPoint to the segment vStart–vEnd. It projects onto the line with t =
        /// dot(P - A, B - A) / |B - A|² and returns 0 when the projection falls outside the
        /// segment.
        /// </summary>
        public float GetDistPointToLine(Vector3 vPoint, Vector3 vStart, Vector3 vEnd)
        {
            if (m_Hook_GetDistPointToLine != null)
            {
                return System.Convert.ToSingle(m_Hook_GetDistPointToLine.Call(this, vPoint, vStart, vEnd)[0]);
            }

            if (m_Fix_GetDistPointToLine != null)
            {
                m_Fix_GetDistPointToLine.Call(this, vPoint, vStart, vEnd);
            }

            float fDistance = 0;
            float fLineSize = 0;
            float fParamT = 0;

            Vector3 vIntersectPos;

            /*
             두 선이 이루는 각도 θ :  패스에서 수선의 발에 이르는 거리 : p.P=(x,y,z)와 A.A=(x,y,z), B=(x,y,z) 두점사이의 거리를 구한다.

             P.A=(Px-Ax, Py-Ay, Pz-Az)
             A.B=(Bx-Ax, Bx-Ay, Bz-Az) 두점을 이은 벡터
             
             단위벡터(내적)  A.B = PA * PB * cosθ   PA = |P.A| PB = |A.B|
             수선의 발에서 패스 벡터까지의 길이 cosθ = (P.A * A.B) / (PA * PB) 이고 cos²θ + sin²θ = 1 이다.
            */
            fLineSize = (vEnd - vStart).magnitude;
            // Dot product of (P - A) and (B - A). Dividing by the squared length turns it into the
            // fraction along the segment. Example: A (0,0,0), B (10,0,0) and P (4,0,3) give 40 /
            // 100 = 0.4.
            fParamT = ((vPoint.x - vStart.x) * (vEnd.x - vStart.x) + (vPoint.y - vStart.y) * (vEnd.y - vStart.y) + (vPoint.z - vStart.z) * (vEnd.z - vStart.z));
            float fLineSizeSq = fLineSize * fLineSize;
            // When both points coincide the division is skipped, so t stays the raw dot product,
            // which is 0 for that segment and places the foot at vStart.
            if (fParamT != 0 && fLineSizeSq > 0)
            {
                fParamT = fParamT / fLineSizeSq;
            }

            // Example: P (-2,0,1) with the same segment gives t = -0.2 and returns 0. Callers must
            // treat 0 as "not beside the segment", not as "on the line".
            if (fParamT < 0 || fParamT > 1)
            {
                return 0f;
            }

            // Foot of the perpendicular. For the 0.4 example it is (4,0,0), giving a distance of
            // 3.
            vIntersectPos.x = vStart.x + fParamT * (vEnd.x - vStart.x);
            vIntersectPos.y = vStart.y + fParamT * (vEnd.y - vStart.y);
            vIntersectPos.z = vStart.z + fParamT * (vEnd.z - vStart.z);

            fDistance = (vIntersectPos - vPoint).magnitude;

            return fDistance;
        }

        static LuaInterface.LuaFunction m_Hook_GetDistPointToLine = null;
        static LuaInterface.LuaFunction m_Fix_GetDistPointToLine = null;

        protected bool isLongDistance(float _distance)
        {
            if (m_Hook_isLongDistance != null)
            {
                return System.Convert.ToBoolean(m_Hook_isLongDistance.Call(this, _distance)[0]);
            }

            if (m_Fix_isLongDistance != null)
            {
                m_Fix_isLongDistance.Call(this, _distance);
            }

            // A pass counts as long only when strictly over 8 m; this threshold is shared by
            // pass-type choice, GetPassData, intercept rejection and the nice-pass check.
            return _distance > NICE_PASS_MAX_DIST;
        }

        static LuaInterface.LuaFunction m_Hook_isLongDistance = null;
        static LuaInterface.LuaFunction m_Fix_isLongDistance = null;

        /// <summary>
        /// Single-play pass: all rolls and the ball request happen locally in one call. The order
        /// matters. CheckMovePass and CheckInterCept must precede GetPassData, and the intercept
        /// result decides whether a nice pass or a long-pass failure is rolled.
        /// </summary>
        public void StartSinglePass(Character receiver)
        {
            if (m_Hook_StartSinglePass != null)
            {
                m_Hook_StartSinglePass.Call(this, receiver);
                return;
            }

            if (m_Fix_StartSinglePass != null)
            {
                m_Fix_StartSinglePass.Call(this, receiver);
            }

            // mode is set before the null check, so a pass with no receiver still leaves the
            // behaviour in Pass mode without sending anything.
            mode = Mode.Pass;

            if (receiver == null)
            {
                return;
            }

            CheckMovePass();
            // Intercept fields are cleared first so a stale result from an earlier pass cannot
            // leak into this one.
            this.InterCepterID = 0;
            this.state.intercepter = 0;
            this.state.ColideTarget = 0;
            this.isFoundIntercepter = CheckInterCept(receiver);

            PassData passData = GetPassData(receiver);
            state.behaviour = charBehavID;
            state.time = GameTime.local;
            state.position = characterStatePosition;
            state.yaw = passData.lookYaw;
            state.lookTarget = passData.isTurn ? receiver.charID : 0;
            state.feverStyle = 0;
            state.mecanim = state.charanim = null;
            state.mecanim = passData.charAnim;
            state.charanim = passData.charAnim;
            state.rootAnimScale = characterStateRootAnimScale;
            state.passType = passData.type;
            // Overhead passes always stop the passer. This is decided after the animation was
            // chosen, but the overhead animation name does not depend on the flag.
            if (state.passType == BallBehaviour.PassType.OVERHEAD)
            {
                m_bIsMovePass = false;
            }

            if (!m_bIsMovePass)
            {
                state.velocity = Vector3.zero;
                state.targetVelocity = Vector3.zero;
            }

            state.isLongPass = passData.isLongPass;

            bool isNicePass = false;
            float nicePassDuration = 0f;
            float nicePassPercent = 0f;
            // Intercept info is written to the state only when an intercepter was found. A nice
            // pass is only considered for a short, uncontested pass; its shootmarked flag and roll
            // results travel with the ball request.
            if (!state.isLongPass || this.isFoundIntercepter)
            {
                if (this.isFoundIntercepter)
                {
                    state.intercepter = this.InterCepterID;
                    state.ColideTarget = (uint)this.IntercepterBehavID;
                }
                else
                {
                    this.InterCepterID = 0;
                    state.intercepter = 0;
                    state.ColideTarget = 0;

                    if (CheckNicePass(receiver))
                    {
                        state.shootmarked = true;
                        SendNicePass(out isNicePass, out nicePassPercent, out nicePassDuration);
                    }
                }
            }

            // The long-pass roll only runs when InterCepterID is still 0. For a long pass,
            // CheckInterCept can leave a rejected candidate's ID there, and in that case no roll
            // happens. On failure both passer and receiver get a 3 m/s ball velocity toward the
            // receiver.
            if (state.isLongPass && this.InterCepterID <= 0 && passData.type == BallBehaviour.PassType.OVERHEAD)
            {
                bool succeededDefending = CheckLongPassSuccess(receiver);
                if (!succeededDefending)
                {
                    Vector3 dir = receiver.transform.position.YZero() - character.transform.position.YZero();
                    dir.Normalize();
                    float velocity = 3f;

                    this.state.ballVelocity = dir * velocity;
                    receiver.state.ballVelocity = dir * velocity;

                    receiver.m_bReceiveFail = true;
                }
                else if (succeededDefending)
                {
                    receiver.m_bReceiveFail = false;
                }
            }

            // The ball request is tagged with CharacterBehaviour.ID.Pass, whatever charBehavID a
            // subclass reports.
            ball.SendPassBallRequest(
                this.charID, receiver.charID,
                passData.startPos, passData.startTime, passData.ballAnim,
                passData.type, passData.isLongPass,
                CharacterBehaviour.ID.Pass, isNicePass, nicePassPercent, nicePassDuration);



            this.NotifyStateChanged(false);

            // With team control, passing from the user's original character and winning no
            // intercept moves user control to the receiver.
            if (GameModeHelper.isTeamControl() &&
                character.charType == CharacterType.USER_ORIGINAL &&
                server && !isFoundIntercepter)
            {
                Singleton<CharacterManager>.Instance.ChangeUserControlPlayerManual(character.charID, receiver.charID);
            }
        }

        static LuaInterface.LuaFunction m_Hook_StartSinglePass = null;
        static LuaInterface.LuaFunction m_Fix_StartSinglePass = null;

        /// <summary>
        /// Sets m_bIsMovePass. Rebound passes and passes from Keep or ReboundPass states always
        /// stand still. Otherwise multiplayer skips the force-stop list and tests distance to the
        /// target position. Single play instead uses the animator's forward speed.
        /// </summary>
        public void CheckMovePass()
        {
            if (m_Hook_CheckMovePass != null)
            {
                m_Hook_CheckMovePass.Call(this);
                return;
            }

            if (m_Fix_CheckMovePass != null)
            {
                m_Fix_CheckMovePass.Call(this);
            }

            if (charBehavID == CharacterBehaviour.ID.ReboundPass)
            {
                m_bIsMovePass = false;
            }
            else
            {
                if (character.state.behaviour == CharacterBehaviour.ID.Keep || character.state.behaviour == CharacterBehaviour.ID.ReboundPass)
                {
                    m_bIsMovePass = false;
                }
                else
                {
                    if (!GameModeHelper.singlePlay)
                    {
                        int i = 0;
                        // Returning here skips the distance test, so a pass during
                        // ThreePointFreeThrow never becomes a moving pass.
                        while (i < forceStopBehaviours.Length)
                        {
                            if (forceStopBehaviours[i] == this.state.behaviour)
                            {
                                m_bIsMovePass = false;
                                return;
                            }
                            i++;
                        }

                        // A target position 0.01 m or more away means the character is still
                        // travelling, so the pass is thrown on the run.
                        float distance = Vector3.Distance(this.transform.position, character.state.targetPosition);
                        if (distance < 0.01f)
                        {
                            m_bIsMovePass = false;
                        }
                        else
                        {
                            m_bIsMovePass = true;
                        }
                    }
                    else
                    {
                        // Single play reads actual forward animation speed; anything above 1
                        // counts as moving.
                        if (animator.velocityRealZ > 1.0f)
                        {
                            m_bIsMovePass = true;
                        }
                        else
                        {
                            m_bIsMovePass = false;
                        }
                    }
                }
            }
        }

        static LuaInterface.LuaFunction m_Hook_CheckMovePass = null;
        static LuaInterface.LuaFunction m_Fix_CheckMovePass = null;

        /// <summary>
        /// Position written into the pass state; the base uses the ground-projected position, and
        /// subclasses can override it.
        /// </summary>
        virtual protected Vector3 characterStatePosition
        {
            get
            {
                return this.position.YZero();
            }
        }

        /// <summary>
        /// Root animation scale written into the pass state; the base supplies none.
        /// </summary>
        virtual protected Vec3 characterStateRootAnimScale
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Multiplayer pass. Guards run in order: ball state, receiver, ball ownership, move-pass
        /// check, then server. Only the server builds the full CharacterState and sends it to
        /// clients. CheckMovePass runs before the server guard, so clients also update
        /// m_bIsMovePass.
        /// </summary>
        public void StartMultiPass(Character receiver)
        {
            if (m_Hook_StartMultiPass != null)
            {
                m_Hook_StartMultiPass.Call(this, receiver);
                return;
            }

            if (m_Fix_StartMultiPass != null)
            {
                m_Fix_StartMultiPass.Call(this, receiver);
            }

            // No pass starts while the ball's next state is a steal, steal-and-catch or physics.
            if (!CheckNextBallState())
            {
                return;
            }

            if (receiver == null)
            {
                return;
            }

            if (!Singleton<Ball>.Instance.IsOwner(character.charID))
            {
                return;
            }

            CheckMovePass();

            if (!server)
            {
                return;
            }

            InterCepterID = 0;
            state.intercepter = 0;
            state.ColideTarget = 0;
            // shootmarked is cleared here, unlike in single play, so only this pass's nice-pass
            // result can set it.
            state.shootmarked = false;

            isFoundIntercepter = CheckInterCept(receiver);

            mode = Mode.Pass;

            PassData passData = GetPassData(receiver);

            character.m_nReceiverID = receiver.charID;
            state.receiver = receiver.charID;
            state.passType = passData.type;
            if (state.passType == BallBehaviour.PassType.OVERHEAD)
            {
                m_bIsMovePass = false;
            }

            state.isLongPass = passData.isLongPass;
            state.ballanimation = passData.ballAnim;
            state.ballPos = passData.startPos;

            // Captured before state.position is overwritten below, so it keeps the position the
            // character had before the pass state.
            state.shootfutureposition = state.position;
            state.balltime = passData.startTime;

            state.behaviour = charBehavID;
            state.time = GameTime.local;
            state.position = characterStatePosition;
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = passData.lookYaw;
            state.lookTarget = passData.isTurn ? receiver.charID : 0;
            state.markTarget = receiver.charID;
            state.feverStyle = 0;

            if (!state.isLongPass || this.isFoundIntercepter)
            {
                if (this.isFoundIntercepter)
                {
                    state.intercepter = this.InterCepterID;
                    state.ColideTarget = (uint)this.IntercepterBehavID;
                }
                else
                {
                    this.InterCepterID = 0;
                    state.intercepter = 0;
                    state.ColideTarget = 0;

                    if (CheckNicePass(receiver))
                    {
                        state.shootmarked = true;
                    }
                }
            }

            // Long passes without an intercepter get a 3 m/s ball velocity toward the receiver on
            // the passer's state only. No success roll is made on this path.
            if (state.isLongPass && !isFoundIntercepter)
            {
                Vector3 dir = receiver.transform.position.YZero() - character.transform.position.YZero();
                dir.Normalize();
                float velocity = 3f;

                this.state.ballVelocity = dir * velocity;
            }

            state.mecanim = passData.charAnim;
            // A moving pass keeps running with the move input at full movement speed and predicts
            // the target position one second ahead. It faces the input direction only while input
            // is active. charanim is cleared so that only the mecanim carries the pass animation.
            if (m_bIsMovePass)
            {
                float movementSpeed = stat.GetMovementSpeed();
                state.charanim = null;
                float lookYaw = character.input.isMoving ? moveInput.Yaw() : state.yaw;
                state.position = this.transform.position;
                state.yaw = lookYaw;
                state.velocity = moveInput * stat.GetMovementSpeed();
                state.targetVelocity = state.velocity;
                state.targetPosition = positioner.GetPredictedPosition(transform.position, state.velocity, state.targetVelocity, 1.0f);
            }
            else
                if (!m_bIsMovePass)
            {
                // A standing pass stops the character where it is and uses the stop position from
                // GetMoveStopPosition as its target.
                character.CharacterStop(character.transform.position);
                state.charanim = passData.charAnim;
                state.targetPosition = GetMoveStopPosition();
            }

            state.rootAnimScale = characterStateRootAnimScale;


            // Must follow GetPassData, which set m_fBallOutTime from the ball_out event.
            SetPassBallState(passData, receiver);
            character.m_fStartPassTime = GameTime.local;

            // The state is sent on this character's client channel before the local change
            // notification, so clients receive the same state the server applies.
            Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(charID), state);
            this.NotifyStateChanged(false);

            // Unlike single play, the control switch here does not check the character type.
            if (GameModeHelper.isTeamControl() &&
                this.server && !isFoundIntercepter)
            {
                Singleton<CharacterManager>.Instance.ChangeUserControlPlayerManual(character.charID, receiver.charID);
            }
        }

        static LuaInterface.LuaFunction m_Hook_StartMultiPass = null;
        static LuaInterface.LuaFunction m_Fix_StartMultiPass = null;

        /// <summary>
        /// Entry point for both modes, chosen by GameModeHelper.singlePlay.
        /// </summary>
        virtual public void StartPass(Character receiver)
        {
            if (m_Hook_StartPass != null)
            {
                m_Hook_StartPass.Call(this, receiver);
                return;
            }

            if (m_Fix_StartPass != null)
            {
                m_Fix_StartPass.Call(this, receiver);
            }

            if (GameModeHelper.singlePlay)
            {
                StartSinglePass(receiver);
            }
            else
            {
                StartMultiPass(receiver);
            }
        }

        static LuaInterface.LuaFunction m_Hook_StartPass = null;
        static LuaInterface.LuaFunction m_Fix_StartPass = null;

        /// <summary>
        /// When no hook is set, reports a nice pass with a shot-probability value and a duration
        /// from the pass stat. The duration is the table base, plus stat growth times
        /// nicepass_remainTimeGrowth, plus the mentor duration bonus. The probability is returned
        /// as the scaled value without a percent conversion.
        /// </summary>
        virtual public void SendNicePass(out bool nicePass, out float nicePassPercent, out float nicePassDuration)
        {
            if (m_Hook_SendNicePass != null)
            {
                object[] objs = m_Hook_SendNicePass.Call(this);
                nicePass = System.Convert.ToBoolean(objs[0]);
                nicePassPercent = System.Convert.ToSingle(objs[1]);
                nicePassDuration = System.Convert.ToSingle(objs[2]);

                return;
            }

            if (m_Fix_SendNicePass != null)
            {
                m_Fix_SendNicePass.Call(this);
            }


            nicePass = true;
            float baseShootProb = passRow.nicepass_defRemainTime + (passRow.min + character.stat.data.pass * passRow.growthPerOne) * passRow.nicepass_remainTimeGrowth;
            float specificDuration = character.GetApplySpecificStat(MentorBehaviour.ID.NicePassDuration, 0f);
            nicePassPercent = (passRow.min + character.stat.data.pass * passRow.growthPerOne) * passRow.nicepass_shootProbGrowth;
            nicePassDuration = baseShootProb + specificDuration;
        }

        static LuaInterface.LuaFunction m_Hook_SendNicePass = null;
        static LuaInterface.LuaFunction m_Fix_SendNicePass = null;

        /// <summary>
        /// No hook applies here. A missing next ball state counts as clear; only steal,
        /// steal-and-catch or physics next states block a pass.
        /// </summary>
        public bool CheckNextBallState()
        {
            BallState ballState = Singleton<Ball>.Instance.nextState;
            if (ballState != null)
            {
                if (ballState.charBehaviour == CharacterBehaviour.ID.StealAndCatch)
                {
                    return false;
                }

                if (ballState.charBehaviour == CharacterBehaviour.ID.Steal)
                {
                    return false;
                }

                if (ballState.behaviour == BallBehaviour.ID.PHYSICS)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Decides whether this pass can start now. It rejects pre-play game phases, passers who do
        /// not own the ball, characters mid-shot, mid-dunk or receiving, and pending steals or
        /// loose balls. A pass is allowed from dribble, keep, stuck, rebound or three-point free
        /// throw when the team has another player.
        /// </summary>
        public override bool CanBehaviour()
        {
            if (m_Hook_CanBehaviour != null)
            {
                return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
            }

            if (m_Fix_CanBehaviour != null)
            {
                m_Fix_CanBehaviour.Call(this);
            }

            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.AttackReady ||
                Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.ExtraTimeAttack ||
                Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.Jumpball)
            {
                return false;
            }


            if (!Singleton<Ball>.Instance.IsOwner(character.charID))
            {
                return false;
            }

            if (state.behaviour == CharacterBehaviour.ID.Shoot ||
                state.behaviour == CharacterBehaviour.ID.MikanDrill ||
                state.behaviour == CharacterBehaviour.ID.JumpShotSide ||
                state.behaviour == CharacterBehaviour.ID.BackstepJumpShot ||
                state.behaviour == CharacterBehaviour.ID.JumpShotQuick ||
                state.behaviour == CharacterBehaviour.ID.Layup ||
                state.behaviour == CharacterBehaviour.ID.Dunk ||
                state.behaviour == CharacterBehaviour.ID.AlleyoopDunk ||
                state.behaviour == CharacterBehaviour.ID.Receive)
            {
                return false;
            }

            if (!CheckNextBallState())
            {
                return false;
            }

            // The start time is stamped as soon as the ball-state check passes, even if the
            // remaining checks return false.
            character.m_fStartPassTime = GameTime.local;

            // The team list includes the passer, so a count above 1 means at least one teammate
            // exists.
            var booling = ((state.behaviour == CharacterBehaviour.ID.Dribble ||
                state.behaviour == CharacterBehaviour.ID.Keep ||
                state.behaviour == CharacterBehaviour.ID.Stuck ||
                state.behaviour == CharacterBehaviour.ID.Rebound ||
                state.behaviour == CharacterBehaviour.ID.ThreePointFreeThrow) &&
                Character.GetAllByTeam(character.team).Count > 1);

            if (booling)
            {
                switch (charBehavID)
                {
                    case CharacterBehaviour.ID.Pass:
                        // For a plain Pass, a successful transition to BaseballPass takes over,
                        // and this behaviour reports false so it does not also run.
                        if (skill.ProcessFBTransition(CharacterBehaviour.ID.BaseballPass, false))
                            return false;
                        else
                            break;

                    default:
                        break;
                }
            }

            return booling;
        }

        static LuaInterface.LuaFunction m_Hook_CanBehaviour = null;
        static LuaInterface.LuaFunction m_Fix_CanBehaviour = null;

        /// <summary>
        /// Teammates busy stealing, blocking, down, stunned, dunking, rebounding, screening or
        /// tipping in are not eligible receivers; every other behaviour is accepted.
        /// </summary>
        protected bool IsReceiverInGoodCondition(Character receiver)
        {
            if (m_Hook_IsReceiverInGoodCondition != null)
            {
                return System.Convert.ToBoolean(m_Hook_IsReceiverInGoodCondition.Call(this, receiver)[0]);
            }

            if (m_Fix_IsReceiverInGoodCondition != null)
            {
                m_Fix_IsReceiverInGoodCondition.Call(this, receiver);
            }

            bool isGoodCondition = true;
            switch (receiver.state.behaviour)
            {
                case CharacterBehaviour.ID.Steal:
                case CharacterBehaviour.ID.ShotBlock:
                case CharacterBehaviour.ID.Falldown:
                case CharacterBehaviour.ID.FalldownAir:
                case CharacterBehaviour.ID.Stun:
                case CharacterBehaviour.ID.AlleyoopDunk:
                case CharacterBehaviour.ID.TabDunk:
                case CharacterBehaviour.ID.Rebound:
                case CharacterBehaviour.ID.OffenceScreen:
                case CharacterBehaviour.ID.FeverTabDunk:
                case CharacterBehaviour.ID.TipIn:
                case CharacterBehaviour.ID.PowerRebound:
                    isGoodCondition = false;
                    break;
            }

            return isGoodCondition;
        }

        static LuaInterface.LuaFunction m_Hook_IsReceiverInGoodCondition = null;
        static LuaInterface.LuaFunction m_Fix_IsReceiverInGoodCondition = null;

        /// <summary>
        /// Single and multiplayer processing both find a receiver for this character and start the
        /// pass; the mode split happens inside StartPass.
        /// </summary>
        public override void ProcessSingleBehaviour()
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

            StartPass(FindReceiver(character));
        }

        static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour = null;
        static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour = null;

        /// <summary>
        /// Same receiver search and start as single play; a null receiver is handled by the start
        /// paths.
        /// </summary>
        public override void ProcessMultiBehaviour()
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

            StartPass(FindReceiver(character));
        }

        static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour = null;
        static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour = null;

        public string GetPassChestAnim()
        {
            if (m_Hook_GetPassChestAnim != null)
            {
                return System.Convert.ToString(m_Hook_GetPassChestAnim.Call(this)[0]);
            }

            if (m_Fix_GetPassChestAnim != null)
            {
                m_Fix_GetPassChestAnim.Call(this);
            }

            // Random.Range(0, 100) yields 0 to 99, so values 51 to 99 (49%) give "pass_chest" and
            // the other 51% give "pass_nolook_chest". The other Get*Anim helpers below use the
            // same split.
            return UnityEngine.Random.Range(0, 100) > 50 ? "pass_chest" : "pass_nolook_chest";
        }

        static LuaInterface.LuaFunction m_Hook_GetPassChestAnim = null;
        static LuaInterface.LuaFunction m_Fix_GetPassChestAnim = null;

        /// <summary>
        /// Left-side chest pass name, chosen with the same split: about 49% "pass_left", otherwise
        /// the no-look variant.
        /// </summary>
        public string GetPassChestLeftAnim()
        {
            if (m_Hook_GetPassChestLeftAnim != null)
            {
                return System.Convert.ToString(m_Hook_GetPassChestLeftAnim.Call(this)[0]);
            }

            if (m_Fix_GetPassChestLeftAnim != null)
            {
                m_Fix_GetPassChestLeftAnim.Call(this);
            }

            return UnityEngine.Random.Range(0, 100) > 50 ? "pass_left" : "pass_nolook_chest_left";
        }

        static LuaInterface.LuaFunction m_Hook_GetPassChestLeftAnim = null;
        static LuaInterface.LuaFunction m_Fix_GetPassChestLeftAnim = null;

        /// <summary>
        /// Right-side chest pass name, chosen with the same split: about 49% "pass_right",
        /// otherwise the no-look variant.
        /// </summary>
        public string GetPassChestRightAnim()
        {
            if (m_Hook_GetPassChestRightAnim != null)
            {
                return System.Convert.ToString(m_Hook_GetPassChestRightAnim.Call(this)[0]);
            }

            if (m_Fix_GetPassChestRightAnim != null)
            {
                m_Fix_GetPassChestRightAnim.Call(this);
            }

            return UnityEngine.Random.Range(0, 100) > 50 ? "pass_right" : "pass_nolook_chest_right";
        }

        static LuaInterface.LuaFunction m_Hook_GetPassChestRightAnim = null;
        static LuaInterface.LuaFunction m_Fix_GetPassChestRightAnim = null;

        /// <summary>
        /// Straight back pass name, chosen with the same split: about 49% "pass_back", otherwise
        /// the arm variant.
        /// </summary>
        public string GetPassBackAnim()
        {
            if (m_Hook_GetPassBackAnim != null)
            {
                return System.Convert.ToString(m_Hook_GetPassBackAnim.Call(this)[0]);
            }

            if (m_Fix_GetPassBackAnim != null)
            {
                m_Fix_GetPassBackAnim.Call(this);
            }

            return UnityEngine.Random.Range(0, 100) > 50 ? "pass_back" : "pass_arm_back";
        }

        static LuaInterface.LuaFunction m_Hook_GetPassBackAnim = null;
        static LuaInterface.LuaFunction m_Fix_GetPassBackAnim = null;

        /// <summary>
        /// Back-left pass name, chosen with the same split: about 49% "pass_back_left", otherwise
        /// the arm variant.
        /// </summary>
        public string GetPassBackLeftAnim()
        {
            if (m_Hook_GetPassBackLeftAnim != null)
            {
                return System.Convert.ToString(m_Hook_GetPassBackLeftAnim.Call(this)[0]);
            }

            if (m_Fix_GetPassBackLeftAnim != null)
            {
                m_Fix_GetPassBackLeftAnim.Call(this);
            }

            return UnityEngine.Random.Range(0, 100) > 50 ? "pass_back_left" : "pass_arm_back_left";
        }

        static LuaInterface.LuaFunction m_Hook_GetPassBackLeftAnim = null;
        static LuaInterface.LuaFunction m_Fix_GetPassBackLeftAnim = null;

        /// <summary>
        /// Back-right pass name, chosen with the same split: about 49% "pass_back_right", otherwise
        /// the arm variant.
        /// </summary>
        public string GetPassBackRightAnim()
        {
            if (m_Hook_GetPassBackRightAnim != null)
            {
                return System.Convert.ToString(m_Hook_GetPassBackRightAnim.Call(this)[0]);
            }

            if (m_Fix_GetPassBackRightAnim != null)
            {
                m_Fix_GetPassBackRightAnim.Call(this);
            }

            return UnityEngine.Random.Range(0, 100) > 50 ? "pass_back_right" : "pass_arm_back_right";
        }

        static LuaInterface.LuaFunction m_Hook_GetPassBackRightAnim = null;
        static LuaInterface.LuaFunction m_Fix_GetPassBackRightAnim = null;


    }
}
