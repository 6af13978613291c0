/*
 * Decides whether a defending character's block of a shot or dunk succeeds, plays the block
 * animation, and on success knocks the ball away and makes the shooter react. TranslateBlock,
 * reached from both Process*Behaviour entry points, reads the ball owner's current shooting
 * animation and its ShootDataTable row, then computes a release time and a block window. It hands
 * over to StartShotBlock, which tests position against sectors, timing against the window and, in
 * some modes, a stat-based random roll. StartShotBlock then writes the verdict into the behaviour
 * state and starts delayed coroutines that send the deflected ball and trigger the shooter's fall.
 * Most methods first consult a static Lua function that replaces the C# body when set, and a
 * second one that runs just before the body when set. The AI checks near the end reuse the same
 * helpers and overwrite the same fields: owner, table row, mode, window and type.
 */
using LuaInterface;
using System;
using System.Collections;
using UnityEngine;

namespace FB
{
    /// <summary>
    /// One instance belongs to one character, and its fields describe the most recent block
    /// attempt: the mode, chosen type, verdict, window and shooter. Each attempt and each AI check
    /// overwrites them.
    /// </summary>
    public class ShotBlock : CharacterBehaviour
    {
        /// <summary>
        /// Names are matched case-insensitively by Enum.Parse against the shootType strings of
        /// ShootDataTable rows, so a row whose string names no member makes the parse throw. Dunk
        /// is set in code from CanDunkBlock. Mode picks the radius and end-time formulas and caps
        /// the window length: 0.18 for Dunk and Layup, 0.3 for Near, and 0.25 for Middle and
        /// anything else, including Strict.
        /// </summary>
        public enum Mode
        {
            Dunk,
            Layup,
            Middle,
            Near,
            Strict
        }

        /// <summary>
        /// Member names double as animation inventory categories in SetAnimationInventory and
        /// SetCategory, and FalldownCoroutine parses them back from the published state category.
        /// The integer value is passed to PhysicsPreset.SelectPreset in GetForceToAdd, so
        /// reordering members changes which physics preset each type receives.
        /// </summary>
        public enum Type
        {
            shootgood,
            shootbad,
            left,
            right,
            fail,
            dunkgood,
            dunkbad,
            block_feverdash,
        }

        /// <summary>
        /// Set by TranslateBlock or StrongCanShotBlockAI before the window and animation are
        /// computed; SelectAnimation reads it to choose between the dunk and shot variants.
        /// </summary>
        protected Mode mode;

        /// <summary>
        /// Chosen by SelectAnimation or JustJump, then used as the animation category and as the
        /// preset key for the deflection force.
        /// </summary>
        protected Type type;

        /// <summary>
        /// Verdict of the current attempt, narrowed step by step in StartShotBlock. CanBlockOnTime
        /// also assigns it as a side effect, and the yaw property reads it to choose the published
        /// facing.
        /// </summary>
        protected bool success;

        /// <summary>
        /// These statics are shared by every instance, and each Initialize call overwrites them
        /// from that character's global stats, so the most recently initialized character sets them
        /// for all.
        /// </summary>
        public static float blockTimeAfterShoot = 0.2f;

        public static float blockTimeBeforeShoot = 0.2f;

        /// <summary>
        /// Static initializers run in textual order, so this starts at 0.2; Initialize later copies
        /// the after-shot value into it again.
        /// </summary>
        public static float goalTendingTime = ShotBlock.blockTimeAfterShoot;

        /// <summary>
        /// True when the shooter wins the roll to resist a successful block. It suppresses the
        /// blocked-ball request and, in FalldownCoroutine, lets a dunking shooter cancel and switch
        /// to Tenacity. StartShotBlock clears it at the start of each attempt.
        /// </summary>
        private bool hasTenacity;

        /// <summary>
        /// Set by GetShootBallState when the ball is still held but the owner is already in the
        /// Shoot behaviour. The caller then takes the release time from the owner's animation event
        /// instead of the ball state. It is cleared before each judgment so an earlier call cannot
        /// leak into it.
        /// </summary>
        private bool m_bNotArrived;

        protected const float LIMIT_LATENCY = 0.3f;

        /// <summary>
        /// Yaw limit in degrees passed to SetYawConstrain before the block clip is fitted to the
        /// ball.
        /// </summary>
        protected const float MAX_YAW = 60f;

        /// <summary>
        /// Start of the game-time window in which the block hand's arrival counts as on time.
        /// GetUnavailableTime measures the window length from this value, so it must be set first.
        /// </summary>
        protected float startTime;

        /// <summary>
        /// Result of the 90 percent roll in SelectAnimation. It only picks the good or bad clip and
        /// does not affect success.
        /// </summary>
        protected bool isGoodTiming;

        protected float endTime;

        /// <summary>
        /// Time of the ball_in event in this body shape's block_forward clip, or 0 when the clip or
        /// event is missing.
        /// </summary>
        protected float ballInTime;

        /// <summary>
        /// The character whose shot is being judged. TranslateBlock, GetShootBallState,
        /// GetRootAnimScale (when it is null) and the AI checks all reassign it, so it holds
        /// whatever the latest of them resolved.
        /// </summary>
        protected Character ballOwner;

        /// <summary>
        /// Written through SelectPreset's out parameter in GetForceToAdd and read when sending the
        /// ball and when setting autoMove. Those reads therefore use the preset of the latest
        /// GetForceToAdd call, and the field starts at 0.
        /// </summary>
        protected int selectedPhysicsPresetIndex;

        /// <summary>
        /// Raised on the server by the clip's "ready" event. It is lowered when the animation ends,
        /// or when a repeated shoot input starts a new block.
        /// </summary>
        private bool ready;

        /// <summary>
        /// Together with DebugUI.isOn, this enables drawing of the judgment sectors and positions;
        /// the drawing does not change any outcome.
        /// </summary>
        public bool isDebugMode;

        /// <summary>
        /// Delay in game seconds that SendBlockedBallReq waits before sending the deflected ball.
        /// </summary>
        protected const float WATCH_TIME = 0.2f;

        /// <summary>
        /// Row chosen by the blocker's own game position in Initialize. GetUnavailableTime reads
        /// one of its columns according to the shooter's position.
        /// </summary>
        protected BlockCalibrateTable.Row blockCalibrateTableRow;

        /// <summary>
        /// ShootDataTable row named after the owner's current animation; it supplies the block
        /// angles, radii, judge timing and window offsets. Null means the owner is not in a known
        /// shot animation, which sends TranslateBlock to JustJump.
        /// </summary>
        protected ShootDataTable.Row shootDataTableRow;

        /// <summary>
        /// Optional scripted path for the deflected ball, produced only by the Lua replacement of
        /// GetForceToAdd. The C# body sets it to null, and the physics request is then used
        /// instead.
        /// </summary>
        private BallAnimation ballAnimation;

        /// <summary>
        /// Real-time deadline for FalldownCoroutine. Because it is a field, every overlapping run
        /// of that coroutine reads the same deadline.
        /// </summary>
        private float waitTime;

        /// <summary>
        /// Each pair works the same way: when the first function is set it replaces the C# body and
        /// its result is used, while the second, when set, is called with the same arguments and
        /// the C# body then runs as usual.
        /// </summary>
        private static LuaFunction m_Hook_Initialize = null;
        private static LuaFunction m_Fix_Initialize = null;
        private static LuaFunction m_Hook_SelectAnimation = null;
        private static LuaFunction m_Fix_SelectAnimation = null;
        private static LuaFunction m_Hook_CanBehaviour = null;
        private static LuaFunction m_Fix_CanBehaviour = null;
        private static LuaFunction m_Hook_ProcessMultiBehaviour = null;
        private static LuaFunction m_Fix_ProcessMultiBehaviour = null;
        private static LuaFunction m_Hook_ProcessSingleBehaviour = null;
        private static LuaFunction m_Fix_ProcessSingleBehaviour = null;
        private static LuaFunction m_Hook_CanFeverRestored = null;
        private static LuaFunction m_Fix_CanFeverRestored = null;
        private static LuaFunction m_Hook_TranslateBlock = null;
        private static LuaFunction m_Fix_TranslateBlock = null;
        private static LuaFunction m_Hook_CalcShootTime = null;
        private static LuaFunction m_Fix_CalcShootTime = null;
        private static LuaFunction m_Hook_JustJump = null;
        private static LuaFunction m_Fix_JustJump = null;
        private static LuaFunction m_Hook_CanShotBlock = null;
        private static LuaFunction m_Fix_CanShotBlock = null;
        private static LuaFunction m_Hook_CanDunkBlock = null;
        private static LuaFunction m_Fix_CanDunkBlock = null;
        private static LuaFunction m_Hook_GetRootAnimScale = null;
        private static LuaFunction m_Fix_GetRootAnimScale = null;
        private static LuaFunction m_Hook_SendBlockedBallReq = null;
        private static LuaFunction m_Fix_SendBlockedBallReq = null;
        private static LuaFunction m_Hook_OnDisable = null;
        private static LuaFunction m_Fix_OnDisable = null;
        private static LuaFunction m_Hook_StartAction = null;
        private static LuaFunction m_Fix_StartAction = null;
        private static LuaFunction m_Hook_OnCircleInputChanged = null;
        private static LuaFunction m_Fix_OnCircleInputChanged = null;
        private static LuaFunction m_Hook_OnAnimEvent = null;
        private static LuaFunction m_Fix_OnAnimEvent = null;
        private static LuaFunction m_Hook_OnAnimEnd = null;
        private static LuaFunction m_Fix_OnAnimEnd = null;
        private static LuaFunction m_Hook_FalldownCoroutine = null;
        private static LuaFunction m_Fix_FalldownCoroutine = null;
        private static LuaFunction m_Hook_GetForceToAdd = null;
        private static LuaFunction m_Fix_GetForceToAdd = null;
        private static LuaFunction m_Hook_GetAreaRadius = null;
        private static LuaFunction m_Fix_GetAreaRadius = null;
        private static LuaFunction m_Hook_GetBallOutYaw = null;
        private static LuaFunction m_Fix_GetBallOutYaw = null;
        private static LuaFunction m_Hook_GetAvailableTime = null;
        private static LuaFunction m_Fix_GetAvailableTime = null;
        private static LuaFunction m_Hook_GetUnavailableTime = null;
        private static LuaFunction m_Fix_GetUnavailableTime = null;
        private static LuaFunction m_Hook_CanBlockOnTime = null;
        private static LuaFunction m_Fix_CanBlockOnTime = null;
        private static LuaFunction m_Hook_GetShootTime = null;
        private static LuaFunction m_Fix_GetShootTime = null;
        private static LuaFunction m_Hook_GetShootBallState = null;
        private static LuaFunction m_Fix_GetShootBallState = null;
        private static LuaFunction m_Hook_CanDunkBlockAI = null;
        private static LuaFunction m_Fix_CanDunkBlockAI = null;
        private static LuaFunction m_Hook_CanShotBlockAI = null;
        private static LuaFunction m_Fix_CanShotBlockAI = null;
        private static LuaFunction m_Hook_StrongCanShotBlockAI = null;
        private static LuaFunction m_Fix_StrongCanShotBlockAI = null;
        private static LuaFunction m_Hook_DebugUIWaitForSeconds = null;
        private static LuaFunction m_Fix_DebugUIWaitForSeconds = null;
        private static LuaFunction m_Hook_DunkunavailableTime = null;
        private static LuaFunction m_Fix_DunkunavailableTime = null;
        private static LuaFunction m_Hook_jumpShotunavailableTime = null;
        private static LuaFunction m_Fix_jumpShotunavailableTime = null;
        private static LuaFunction m_Hook_DunkGetAreaRadius = null;
        private static LuaFunction m_Fix_DunkGetAreaRadius = null;
        private static LuaFunction m_Hook_jumpShotGetAreaRadius = null;
        private static LuaFunction m_Fix_jumpShotGetAreaRadius = null;

        /// <summary>
        /// This ID is written into state.behaviour and also selects animation inventory entries,
        /// physics presets and ball request tags. StartShotBlock compares it with SideBlock and
        /// BlockAndCatch, so overriding it changes those branches.
        /// </summary>
        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.ShotBlock;
            }
        }

        public ShotBlock.Type currentType
        {
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// Facing published in the state. After a success it is CalcYaw from the shooter to the
        /// rim; otherwise it is CalcYaw from the shooter to this blocker.
        /// </summary>
        protected float yaw
        {
            get
            {
                return (!this.success) ? this.blockerYaw : this.shooterYaw;
            }
        }

        private float shooterYaw
        {
            get
            {
                return this.animationInventory.CalcYaw(this.ballOwner.position, this.rim.position);
            }
        }

        private float blockerYaw
        {
            get
            {
                return this.animationInventory.CalcYaw(this.ballOwner.position, this.character.position);
            }
        }

        /// <summary>
        /// Multiplier on stat.blockHandRadious in the AI hand-reach checks. It is 1 here and can be
        /// overridden.
        /// </summary>
        protected virtual float blockHandMultiply
        {
            get
            {
                return 1f;
            }
        }

        /// <summary>
        /// Shortcuts to StatSetTable rows. blockRow supplies the growth factors and resist
        /// constants, and jumpRow supplies the time growth for the height-and-jump difference.
        /// </summary>
        protected StatSetTable.Row dunknlayupRow
        {
            get
            {
                return StatSetTable.dunknlayup;
            }
        }

        protected StatSetTable.Row blockRow
        {
            get
            {
                return StatSetTable.block;
            }
        }

        protected StatSetTable.Row powerRow
        {
            get
            {
                return StatSetTable.power;
            }
        }

        protected StatSetTable.Row jumpRow
        {
            get
            {
                return StatSetTable.jump;
            }
        }

        public override bool Initialize()
        {
            LuaFunction luaFunction = m_Hook_Initialize;
            bool result;
            if (luaFunction != null)
            {
                // A Lua replacement must put its result first in the returned array;
                // Convert.ToBoolean coerces it, so a Lua nil becomes false.
                result = Convert.ToBoolean(luaFunction.Call(new object[]
				{
					this
				})[0]);
            }
            else
            {
                LuaFunction fix_Initialize = m_Fix_Initialize;
                if (fix_Initialize != null)
                {
                    fix_Initialize.Call(new object[]
					{
						this
					});
                }
                // The inventory is built before the tables and presets so that the animation
                // queries made later in an attempt can find their categories.
                this.SetAnimationInventory(false);
                // blockTimeBeforeShoot bounds only the AI checks. blockTimeAfterShoot bounds
                // CanShotBlock while the ball is in the SHOOT phase, and the AI window's upper
                // end.
                ShotBlock.blockTimeBeforeShoot = this.stat.global.blockTimeBefore;
                ShotBlock.blockTimeAfterShoot = this.stat.global.blockTimeAfter;
                ShotBlock.goalTendingTime = ShotBlock.blockTimeAfterShoot;
                // The row is indexed by this blocker's position cast to int; the shooter's
                // position later picks the column inside it.
                this.blockCalibrateTableRow = BlockCalibrateTable.GetAt((int)this.character.gamePosition);
                CharacterAnimation characterAnimation = CharacterAnimation.Find(this.character.table.bodyShape, "block_forward");
                // A missing clip or event leaves ballInTime at 0 rather than failing
                // initialization.
                CharacterAnimation.Event @event = (characterAnimation != null) ? characterAnimation.FindEvent("ball_in") : null;
                this.ballInTime = ((@event != null) ? @event.time : 0f);
                // Prepares the physics presets for this behaviour ID; GetForceToAdd later selects
                // among them by type.
                Singleton<PhysicsPreset>.Instance.Initialize(this.charBehavID);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Builds the inventory once, or clears and rebuilds it when reset is true. Each Type name
        /// becomes a category bound to one clip. fail, shootgood and dunkbad all map to
        /// block_forward, so they differ in category, and therefore in preset, but not in clip.
        /// </summary>
        public override void SetAnimationInventory(bool reset = false)
        {
            if (this.animationInventory == null || reset)
            {
                if (this.animationInventory == null)
                {
                    this.animationInventory = new AnimationInventory();
                }
                else
                {
                    this.animationInventory.Reset();
                }
                this.animationInventory.Initialize(this.character, this.charBehavID, AnimationInventory.StyleType.Default, new string[0]);
                this.animationInventory.AddItemToInventory(ShotBlock.Type.block_feverdash.ToString(), "block_feverdash", 0u, 1u);
                this.animationInventory.AddItemToInventory(ShotBlock.Type.fail.ToString(), "block_forward", 0u, 1u);
                this.animationInventory.AddItemToInventory(ShotBlock.Type.shootgood.ToString(), "block_forward", 0u, 1u);
                this.animationInventory.AddItemToInventory(ShotBlock.Type.shootbad.ToString(), "block_forward_type01", 0u, 1u);
                this.animationInventory.AddItemToInventory(ShotBlock.Type.left.ToString(), "block_left", 0u, 1u);
                this.animationInventory.AddItemToInventory(ShotBlock.Type.right.ToString(), "block_right", 0u, 1u);
                this.animationInventory.AddItemToInventory(ShotBlock.Type.dunkgood.ToString(), "block_forward_dunk", 0u, 1u);
                this.animationInventory.AddItemToInventory(ShotBlock.Type.dunkbad.ToString(), "block_forward", 0u, 1u);
            }
        }

        protected virtual void SelectAnimation(Vector3 ballOutPosition, float radius, float yaw, float distance)
        {
            LuaFunction luaFunction = m_Hook_SelectAnimation;
            if (luaFunction != null)
            {
                luaFunction.Call(new object[]
				{
					this,
					ballOutPosition,
					radius,
					yaw,
					distance
				});
            }
            else
            {
                LuaFunction fix_SelectAnimation = m_Fix_SelectAnimation;
                if (fix_SelectAnimation != null)
                {
                    fix_SelectAnimation.Call(new object[]
					{
						this,
						ballOutPosition,
						radius,
						yaw,
						distance
					});
                }
                // Works on the ground plane. The distance argument depends on the caller:
                // shooter-to-blocker in StartShotBlock, and hand-to-ball in the AI checks.
                ballOutPosition = VectorEx.YZero(ballOutPosition);
                // A fever-dash block overrides every geometric choice below.
                if (this.character.m_feverdashblock)
                {
                    this.type = ShotBlock.Type.block_feverdash;
                }
                else
                {
                    // Starts from the good variant, which stays when the blocker is behind the
                    // release point or more than 3 m from it.
                    this.type = ((this.mode != ShotBlock.Mode.Dunk) ? ShotBlock.Type.shootgood : ShotBlock.Type.dunkgood);
                    if (DebugUI.isOn && this.isDebugMode)
                    {
                        DebugUI.CircularSector("shotblock_fail", ballOutPosition, 3f, 180f, yaw + 180f);
                    }
                    // The first test is a half-disc of radius 3 opening opposite the release yaw.
                    // A blocker 2 m away on the far side, or 4 m away anywhere, keeps the good
                    // type; only a blocker within 3 m and not behind goes on to the finer choice.
                    if (!(VectorEx.PointInArc(ballOutPosition, 3f, 180f, yaw + 180f, VectorEx.YZero(this.character.position)) || 3f < distance))
                    {
                        if (DebugUI.isOn && this.isDebugMode)
                        {
                            DebugUI.CircularSector("shotblock_forward", ballOutPosition, radius, 70f, yaw);
                        }
                        // Outside the 70-degree forward sector of the given radius, the blocker
                        // swings from one side instead of meeting the ball head on.
                        if (!VectorEx.PointInArc(ballOutPosition, radius, 70f, yaw, VectorEx.YZero(this.character.position)))
                        {
                            if (DebugUI.isOn && this.isDebugMode)
                            {
                                DebugUI.Sphere("ballOutPosition", ballOutPosition, 0.15f, ColorEx.Navy);
                                DebugUI.Sphere("character.position.YZero()", VectorEx.YZero(this.character.position), 0.15f, ColorEx.Olive);
                                DebugUI.Sphere("ballOwnter.position.YZero()", VectorEx.YZero(this.ballOwner.position), 0.15f, ColorEx.RebeccaPurple);
                            }
                            // Uses the signed angle between the blocker-to-shooter direction and
                            // the shooter's facing: a negative angle picks left, zero or positive
                            // picks right.
                            if (VectorEx.SignedAngle((VectorEx.YZero(this.ballOwner.position) - VectorEx.YZero(this.character.position)).normalized, this.ballOwner.transform.forward) < 0f)
                            {
                                this.type = ShotBlock.Type.left;
                            }
                            else
                            {
                                this.type = ShotBlock.Type.right;
                            }
                        }
                        else
                        {
                            // Inside the forward sector, a 90 percent roll picks the good or bad
                            // clip; without an owner or a table row the good type stays.
                            if (this.ballOwner != null)
                            {
                                if (this.shootDataTableRow != null)
                                {
                                    this.isGoodTiming = RandomEx.Percent(90f);
                                    // On the training Tenacity lesson the good clip is forced, so
                                    // the lesson always shows the same animation.
                                    if (GameModeHelper.isTraining)
                                    {
                                        if (Singleton<GameManager>.Instance.trainingManager != null)
                                        {
                                            if (Singleton<GameManager>.Instance.trainingManager.currentBehaviour == CharacterBehaviour.ID.Tenacity)
                                            {
                                                this.isGoodTiming = true;
                                            }
                                        }
                                    }
                                    if (!this.isGoodTiming)
                                    {
                                        if (this.mode == ShotBlock.Mode.Dunk)
                                        {
                                            this.type = ShotBlock.Type.dunkbad;
                                        }
                                        else
                                        {
                                            this.type = ShotBlock.Type.shootbad;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public override bool CanBehaviour()
        {
            LuaFunction luaFunction = m_Hook_CanBehaviour;
            bool result;
            if (luaFunction != null)
            {
                result = Convert.ToBoolean(luaFunction.Call(new object[]
				{
					this
				})[0]);
            }
            else
            {
                LuaFunction fix_CanBehaviour = m_Fix_CanBehaviour;
                if (fix_CanBehaviour != null)
                {
                    fix_CanBehaviour.Call(new object[]
					{
						this
					});
                }
                // Blocking is refused while a goal-in is being handled, and is otherwise allowed
                // only for characters not on the attacking team.
                result = ((this.gameManager.state.behaviour != GameBehaviour.ID.GoalIn) ? (!this.character.IsAttackTeam()) : false);
            }
            return result;
        }

        public override void ProcessMultiBehaviour()
        {
            LuaFunction luaFunction = m_Hook_ProcessMultiBehaviour;
            if (luaFunction != null)
            {
                luaFunction.Call(new object[]
				{
					this
				});
            }
            else
            {
                LuaFunction fix_ProcessMultiBehaviour = m_Fix_ProcessMultiBehaviour;
                if (fix_ProcessMultiBehaviour != null)
                {
                    fix_ProcessMultiBehaviour.Call(new object[]
					{
						this
					});
                }
                // Both processing entry points end here, so the judgment is the same whichever one
                // the caller uses.
                this.TranslateBlock();
            }
        }

        public override void ProcessSingleBehaviour()
        {
            LuaFunction luaFunction = m_Hook_ProcessSingleBehaviour;
            if (luaFunction != null)
            {
                luaFunction.Call(new object[]
				{
					this
				});
            }
            else
            {
                LuaFunction fix_ProcessSingleBehaviour = m_Fix_ProcessSingleBehaviour;
                if (fix_ProcessSingleBehaviour != null)
                {
                    fix_ProcessSingleBehaviour.Call(new object[]
					{
						this
					});
                }
                this.TranslateBlock();
            }
        }

        private bool CanFeverRestored()
        {
            LuaFunction luaFunction = m_Hook_CanFeverRestored;
            bool result;
            if (luaFunction != null)
            {
                result = Convert.ToBoolean(luaFunction.Call(new object[]
				{
					this
				})[0]);
            }
            else
            {
                LuaFunction fix_CanFeverRestored = m_Fix_CanFeverRestored;
                if (fix_CanFeverRestored != null)
                {
                    fix_CanFeverRestored.Call(new object[]
					{
						this
					});
                }
                // Fever is restored only when a known shot is being judged, the blocker is within
                // 3 m of the shooter on the ground plane, and the local clock is still before the
                // shooter's ball_out. Each condition is ANDed into one flag. Called only from
                // TranslateBlock, after ballOwner is resolved.
                bool canRestore = true;
                canRestore &= (this.shootDataTableRow != null);
                canRestore &= (Vector3.Distance(VectorEx.YZero(this.position), VectorEx.YZero(this.ballOwner.position)) <= 3f);
                CharacterAnimation characterAnimation = CharacterAnimation.Find(this.ballOwner.table.bodyShape, this.ballOwner.state.charanim);
                if (characterAnimation != null)
                {
                    CharacterAnimation.Event @event = characterAnimation.FindEvent("ball_out");
                    float ballOutOffset = (@event != null) ? @event.time : 0f;
                    // Example: a shooter state time of 5.0 and ball_out at 0.4 give 5.4, so a
                    // block at 5.3 qualifies and one at 5.5 does not. A missing clip skips this
                    // test instead of failing it.
                    float ballOutTime = this.ballOwner.state.time + ballOutOffset;
                    canRestore &= (GameTime.local < ballOutTime);
                }
                this.state.isLongPass = canRestore;
                result = canRestore;
            }
            return result;
        }

        protected virtual void TranslateBlock()
        {
            LuaFunction luaFunction = m_Hook_TranslateBlock;
            if (luaFunction != null)
            {
                luaFunction.Call(new object[]
				{
					this
				});
            }
            else
            {
                LuaFunction fix_TranslateBlock = m_Fix_TranslateBlock;
                if (fix_TranslateBlock != null)
                {
                    fix_TranslateBlock.Call(new object[]
					{
						this
					});
                }
                // Cleared before CalcShootTime so that only this call's GetShootBallState can set
                // it.
                this.m_bNotArrived = false;
                // The owner is taken from the ball state's character ID, not from ball.owner, so
                // it still resolves while the ball is passed, shot or loose. It is dereferenced at
                // once, so that ID must name an existing character.
                this.ballOwner = Character.GetByID(this.ball.state.charID);
                this.shootDataTableRow = null;
                if (!string.IsNullOrEmpty(this.ballOwner.state.charanim))
                {
                    this.shootDataTableRow = ShootDataTable.Find_name(this.ballOwner.state.charanim);
                }
                // With no table row the owner is not in a recognized shot animation, and the
                // blocker just jumps without any judgment.
                if (this.shootDataTableRow == null)
                {
                    this.JustJump();
                }
                else
                {
                    if (!this.CanShotBlock())
                    {
                        this.JustJump();
                    }
                    else
                    {
                        // A result of zero or less means there is no blockable shot.
                        float shootTime = this.CalcShootTime();
                        if (shootTime > 0f)
                        {
                            // Fever is recovered only for the locally relevant character: the
                            // observed target in observer mode, otherwise the user or a self
                            // deep-learning AI.
                            if (this.CanFeverRestored())
                            {
                                if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                                {
                                    Character byID = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                                    if (byID != null)
                                    {
                                        if (this.character == byID)
                                        {
                                            this.character.skill.fever.Recover(Fever.Action.Block);
                                        }
                                    }
                                }
                                else
                                {
                                    if (this.character == Character.user || this.character.IsSelfDeepLearningAI)
                                    {
                                        this.character.skill.fever.Recover(Fever.Action.Block);
                                    }
                                }
                            }
                            // If the ball has not left the hands yet, the release time is rebuilt
                            // as the owner's state start time plus the ball_out offset of its
                            // mecanim clip.
                            if (this.m_bNotArrived && this.ballOwner != null)
                            {
                                CharacterAnimation.Event event_ = this.ballOwner.AnimEvent(this.ballOwner.state.mecanim, "ball_out");
                                if (event_ != null)
                                {
                                    shootTime = event_.time + this.ballOwner.state.time;
                                }
                            }
                            // A dunk by the owner overrides the table's shoot type; otherwise
                            // shootType must parse as a Mode name.
                            if (this.CanDunkBlock())
                            {
                                this.mode = ShotBlock.Mode.Dunk;
                            }
                            else
                            {
                                this.mode = (ShotBlock.Mode)Enum.Parse(typeof(ShotBlock.Mode), this.shootDataTableRow.shootType, true);
                            }
                            // The order matters: GetUnavailableTime reads startTime, so swapping
                            // these two calls would measure the window from the previous attempt's
                            // start.
                            this.startTime = this.GetAvailableTime(shootTime, this.mode);
                            this.endTime = this.GetUnavailableTime(shootTime, this.mode);
                            this.StartShotBlock(shootTime, this.mode);
                        }
                        else
                        {
                            this.JustJump();
                        }
                    }
                }
            }
        }

        protected float CalcShootTime()
        {
            LuaFunction luaFunction = m_Hook_CalcShootTime;
            float result;
            if (luaFunction != null)
            {
                result = Convert.ToSingle(luaFunction.Call(new object[]
				{
					this
				})[0]);
            }
            else
            {
                LuaFunction fix_CalcShootTime = m_Fix_CalcShootTime;
                if (fix_CalcShootTime != null)
                {
                    fix_CalcShootTime.Call(new object[]
					{
						this
					});
                }
                // Returns the absolute game time of the release, or 0 for no blockable shot. A
                // SHOOT ball state, current or queued, supplies the time directly. Otherwise,
                // while the owner is in a shoot action, the time is its state start plus the
                // ball_out offset of its current clip.
                if (this.ballOwner == null || string.IsNullOrEmpty(this.ballOwner.state.charanim))
                {
                    result = 0f;
                }
                else
                {
                    BallState shootBallState = this.GetShootBallState();
                    if (shootBallState != null)
                    {
                        // Re-reads the table row when the owner's animation changed since it was
                        // cached; a missing row yields 0.
                        if (this.shootDataTableRow == null || !this.shootDataTableRow.name.Equals(this.ballOwner.state.charanim))
                        {
                            this.shootDataTableRow = ShootDataTable.Find_name(this.ballOwner.state.charanim);
                        }
                        if (this.shootDataTableRow == null)
                        {
                            result = 0f;
                        }
                        else
                        {
                            // In the held-ball case reported by GetShootBallState this is the
                            // owned state's time. TranslateBlock and StrongCanShotBlockAI then
                            // replace it using m_bNotArrived.
                            result = shootBallState.time;
                        }
                    }
                    else
                    {
                        if (!CharacterBehaviourEx.IsShootAction(this.ballOwner.state.behaviour))
                        {
                            result = 0f;
                        }
                        else
                        {
                            if (this.shootDataTableRow == null || !this.shootDataTableRow.name.Equals(this.ballOwner.state.charanim))
                            {
                                this.shootDataTableRow = ShootDataTable.Find_name(this.ballOwner.state.charanim);
                            }
                            if (this.shootDataTableRow == null)
                            {
                                result = 0f;
                            }
                            else
                            {
                                result = this.ballOwner.state.time + this.ballOwner.CurAnimEvent("ball_out").time;
                            }
                        }
                    }
                }
            }
            return result;
        }

        protected void JustJump()
        {
            LuaFunction luaFunction = m_Hook_JustJump;
            if (luaFunction != null)
            {
                luaFunction.Call(new object[]
				{
					this
				});
            }
            else
            {
                LuaFunction fix_JustJump = m_Fix_JustJump;
                if (fix_JustJump != null)
                {
                    fix_JustJump.Call(new object[]
					{
						this
					});
                }
                // Plays an animation only. An opponent within 2.5 m gets the forward block clip,
                // anyone else the fail clip, and this.success is not touched.
                this.type = ShotBlock.Type.fail;
                if (this.ballOwner.team != this.character.team && Vector3.Distance(VectorEx.YZero(this.character.position), VectorEx.YZero(this.ballOwner.position)) <= 2.5f)
                {
                    this.type = ShotBlock.Type.shootgood;
                }
                this.animationInventory.SetCategory(this.type.ToString());
                // Rewrites the whole state so observers see a fresh jump: no movement, no root
                // scale, facing the ball on the ground plane, and a forced replay of the clip.
                this.state.behaviour = this.charBehavID;
                this.state.turn = Singleton<GameManager>.Instance.state.turn;
                this.state.time = GameTime.local;
                this.state.position = VectorEx.YZero(this.position);
                this.state.yaw = VectorEx.Yaw(VectorEx.YZero(this.ball.position) - VectorEx.YZero(this.position));
                this.state.velocity = Vector3.zero;
                this.state.targetVelocity = Vector3.zero;
                this.state.rootAnimScale = null;
                this.state.lookTarget = 0u;
                this.state.feverStyle = 0u;
                this.state.mecanim = this.animationInventory.name;
                this.state.charanim = this.animationInventory.name;
                this.state.autoMove = false;
                this.state.forceAnimPlay = true;
                // Outside single play, the negative result is also published: the success and
                // block flags are cleared and the character is stopped where it stands.
                if (!GameModeHelper.singlePlay)
                {
                    this.state.success = false;
                    this.character.m_bIsBlock = false;
                    this.character.CharacterStop(this.character.transform.position);
                }
                this.state.targetPosition = this.GetMoveStopPosition();
                this.animationInventory.SetStateCategory();
                // Notification comes last so that the state it publishes is complete.
                this.NotifyStateChanged(false);
            }
        }

        public bool CanShotBlock()
        {
            LuaFunction luaFunction = m_Hook_CanShotBlock;
            bool result;
            if (luaFunction != null)
            {
                result = Convert.ToBoolean(luaFunction.Call(new object[]
				{
					this
				})[0]);
            }
            else
            {
                LuaFunction fix_CanShotBlock = m_Fix_CanShotBlock;
                if (fix_CanShotBlock != null)
                {
                    fix_CanShotBlock.Call(new object[]
					{
						this
					});
                }
                // Gates the block by ball phase. A held or passed ball counts only when the holder
                // or receiver is an opponent. A shot ball counts only until blockTimeAfterShoot
                // after the shot state began; for example, a shot at 12.0 with 0.2 is blockable
                // until just before 12.2. A loose physics ball always counts, and any other phase
                // fails.
                switch (this.ball.state.behaviour)
                {
                    case BallBehaviour.ID.OWNED:
                        result = (this.ball.owner.team != this.character.team);
                        return result;

                    case BallBehaviour.ID.PASS:
                        result = (this.ball.passReceiver.team != this.character.team);
                        return result;

                    case BallBehaviour.ID.SHOOT:
                        result = (GameTime.local < this.ball.state.time + ShotBlock.blockTimeAfterShoot);
                        return result;

                    case BallBehaviour.ID.PHYSICS:
                        result = true;
                        return result;
                }
                result = false;
            }
            return result;
        }

        public bool CanDunkBlock()
        {
            LuaFunction luaFunction = m_Hook_CanDunkBlock;
            bool result;
            if (luaFunction != null)
            {
                result = Convert.ToBoolean(luaFunction.Call(new object[]
				{
					this
				})[0]);
            }
            else
            {
                LuaFunction fix_CanDunkBlock = m_Fix_CanDunkBlock;
                if (fix_CanDunkBlock != null)
                {
                    fix_CanDunkBlock.Call(new object[]
					{
						this
					});
                }
                // True only for an existing owner performing a dunk action that is not the one-man
                // alley-oop behaviour.
                result = (this.ball.owner != null && CharacterBehaviourEx.isAction(this.ball.owner.state, CharacterState.ActionType.Dunk) && this.ball.owner.state.behaviour != CharacterBehaviour.ID.OnemanAlleyoop);
            }
            return result;
        }

        protected void StartShotBlock(float shootTime, ShotBlock.Mode mode = ShotBlock.Mode.Middle)
        {
            // Runs the full judgment for one attempt and publishes it. In order, it resets
            // per-attempt flags, predicts the shooter's spot, chooses the clip, tests position,
            // tests timing, rolls the chance in some modes, and finally writes the state.
            this.success = false;
            this.hasTenacity = false;
            this.ballAnimation = null;
            // The yaw constraint must be set before the clip's root and hand positions are queried
            // below.
            this.animationInventory.SetYawConstrain(this.ball.owner, MAX_YAW);
            Vector3 shooterPosition = Vector3.zero;
            if (this.ballOwner != null)
            {
                // Predicts the shooter's position at its state start plus the table's
                // blockJudgeTiming, so the sector tests use where the shooter will be rather than
                // where it is now.
                shooterPosition = this.ballOwner.PredictPosition(this.ballOwner.state.time + this.shootDataTableRow.blockJudgeTiming);
            }
            float areaRadius = this.GetAreaRadius(mode);
            float blockAngle = this.shootDataTableRow.blockAngle;
            // For shots this is the direction from the predicted shooter to the rim; dunks use the
            // shooter's facing instead.
            float ballOutYaw = this.GetBallOutYaw(this.rim.position - VectorEx.YZero(shooterPosition), mode);
            float subBlockRadius = this.shootDataTableRow.subBlockRadius;
            float subBlockAngle = this.shootDataTableRow.subBlockAngle;
            float distance = Vector3.Distance(this.ballOwner.position, this.character.position);
            this.SelectAnimation(shooterPosition, areaRadius, ballOutYaw, distance);
            // The category must be set before blockTime, because ballInTime comes from the chosen
            // clip.
            this.animationInventory.SetCategory(this.type.ToString());
            // Absolute game time at which the block hand reaches the ball in the chosen clip.
            float blockTime = GameTime.local + this.animationInventory.ballInTime;
            if (GameModeHelper.isTraining)
            {
                // In the training description stage, position always passes. Everywhere else the
                // blocker must lie in the main sector or the secondary sub-sector, both centred on
                // the predicted shooter and opening toward ballOutYaw.
                if (Singleton<GameManager>.Instance.trainingManager.trainingState == TrainingManager.State.Description)
                {
                    this.success = true;
                }
                else
                {
                    this.success = (VectorEx.PointInArc(VectorEx.YZero(shooterPosition), areaRadius, blockAngle, ballOutYaw, this.character.position) || VectorEx.PointInArc(VectorEx.YZero(shooterPosition), subBlockRadius, subBlockAngle, ballOutYaw, this.character.position));
                }
            }
            else
            {
                this.success = (VectorEx.PointInArc(VectorEx.YZero(shooterPosition), areaRadius, blockAngle, ballOutYaw, this.character.position) || VectorEx.PointInArc(VectorEx.YZero(shooterPosition), subBlockRadius, subBlockAngle, ballOutYaw, this.character.position));
            }
            if (DebugUI.isOn && this.isDebugMode)
            {
                DebugUI.Sphere("Blocker", VectorEx.YZero(this.character.position), 0.1f, Color.blue);
                DebugUI.Sphere("ShooterOrigin", this.ballOwner.state.position.YZero(), 0.1f, Color.green);
                DebugUI.Sphere("ShooterPredicted", VectorEx.YZero(shooterPosition), 0.1f, Color.yellow);
                DebugUI.Sphere("ShooterBallOutPredicted", VectorEx.YZero(this.ballOwner.PredictPosition(shootTime)), 0.1f, Color.cyan);
                base.StartCoroutine(this.DebugUIWaitForSeconds("main", shootTime - GameTime.local, shooterPosition, areaRadius, blockAngle, ballOutYaw));
                base.StartCoroutine(this.DebugUIWaitForSeconds("sub", shootTime - GameTime.local, shooterPosition, subBlockRadius, subBlockAngle, ballOutYaw));
            }
            Vector3 rootAnimScale = (Vector3)this.GetRootAnimScale();
            Vector3 ballPosition = this.ball.PredictPosition(shootTime, false);
            Vector3 rootPositionInWorld = this.animationInventory.GetRootPositionInWorld();
            Vector3 handPositionInWorld = this.animationInventory.GetHandPositionInWorld();
            if (this.success)
            {
                // Timing must then fall inside the window computed by TranslateBlock; see
                // CanBlockOnTime.
                this.success = this.CanBlockOnTime(blockTime, shootTime, mode);
                if (this.success)
                {
                    // Only single play and non-main modes add a stat roll, the tenacity check and
                    // the coroutine that sends the ball. In other modes position and timing alone
                    // decide, and the deflection is published through the state below.
                    if (GameModeHelper.singlePlay || GameModeHelper.isNotMainMode)
                    {
                        float percent = this.GetPercent(mode, 0f, 0f, 0f, 0f);
                        // GetPercent returns a percentage: a result of 30 gives a 30 percent
                        // chance.
                        this.success = RandomEx.Percent(percent);
                        if (GameModeHelper.isTraining)
                        {
                            if (Singleton<GameManager>.Instance.trainingManager != null)
                            {
                                if (Singleton<GameManager>.Instance.trainingManager.currentBehaviour == CharacterBehaviour.ID.Tenacity)
                                {
                                    this.success = true;
                                }
                            }
                        }
                        if (this.success)
                        {
                            rootAnimScale = (Vector3)this.GetRootAnimScale();
                            rootPositionInWorld = this.animationInventory.GetRootPositionInWorld();
                            handPositionInWorld = this.animationInventory.GetHandPositionInWorld();
                            // A shooter that owns the Tenacity behaviour resists with 20 percent
                            // plus the blocker's TenacityPrb stat times 100; a stat of 0.05 gives
                            // 25 percent. A resisted block sends no deflection.
                            if (this.ballOwner.skill.GetFBBehaviour<Tenacity>() != null)
                            {
                                this.hasTenacity = RandomEx.Percent(20f + this.character.GetApplySpecificStat(MentorBehaviour.ID.TenacityPrb, 0f) * 100f);
                                if (GameModeHelper.isTraining)
                                {
                                    if (Singleton<GameManager>.Instance.trainingManager != null)
                                    {
                                        if (Singleton<GameManager>.Instance.trainingManager.currentBehaviour == CharacterBehaviour.ID.Tenacity)
                                        {
                                            this.hasTenacity = true;
                                        }
                                    }
                                }
                            }
                            if (!this.hasTenacity)
                            {
                                // The force and ballAnimation are computed now, while the
                                // coroutine waits WATCH_TIME before sending them.
                                base.StartCoroutine(this.SendBlockedBallReq(blockTime, handPositionInWorld, this.GetForceToAdd(out this.ballAnimation, this.shooterYaw)));
                            }
                        }
                    }
                    else
                    {
                        rootAnimScale = (Vector3)this.GetRootAnimScale();
                        rootPositionInWorld = this.animationInventory.GetRootPositionInWorld();
                        handPositionInWorld = this.animationInventory.GetHandPositionInWorld();
                    }
                }
            }
            else
            {
                // On failure the play helper shows one of two messages, depending on whether the
                // blocker was within 1 m of the shooter.
                if (distance <= 1f)
                {
                    this.gameManager.ui.plays.playHelper.Show(this.character.charID, UIPlayHelper.Category.Block, 301);
                }
                else
                {
                    this.gameManager.ui.plays.playHelper.Show(this.character.charID, UIPlayHelper.Category.Block, 300);
                }
            }
            // A failed plain ShotBlock may turn into a side block. Training always tries it;
            // otherwise the chance is 30 percent plus SideBlockAbs times 100, so a stat of 0.1
            // gives 40. If the transition is accepted, this method returns before writing any
            // state.
            if (this.charBehavID == CharacterBehaviour.ID.ShotBlock && !this.success)
            {
                float applySpecificStat = this.character.GetApplySpecificStat(MentorBehaviour.ID.SideBlockAbs, 0f);
                float sideBlockPercent = 30f + applySpecificStat * 100f;
                if ((GameModeHelper.isTraining || RandomEx.Percent(sideBlockPercent)) && this.skill.ProcessFBTransition(CharacterBehaviour.ID.SideBlock, false))
                {
                    return;
                }
            }
            // Training notifications and the fall coroutine run only for the locally relevant
            // character. That is the observed target in observer mode, otherwise the user or an
            // original or training AI. The fall coroutine is started only in the non-observer
            // branch.
            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                Character byID = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                if (byID != null && this.success && this.character == byID)
                {
                    if (GameModeHelper.isTraining)
                    {
                        if (this.charBehavID == CharacterBehaviour.ID.SideBlock)
                        {
                            Singleton<GameManager>.Instance.trainingManager.OnCharacterStateChanged(CharacterBehaviour.ID.SideBlock);
                        }
                    }
                    if (GameModeHelper.isTraining)
                    {
                        if (this.charBehavID == CharacterBehaviour.ID.BlockAndCatch)
                        {
                            Singleton<GameManager>.Instance.trainingManager.OnCharacterStateChanged(CharacterBehaviour.ID.BlockAndCatch);
                        }
                    }
                }
            }
            else
            {
                if (this.success)
                {
                    if (this.character == Character.user || this.character.charType == CharacterType.AI_ORIGINAL || this.character.charType == CharacterType.AI_TRAINING)
                    {
                        if (GameModeHelper.isTraining)
                        {
                            if (this.charBehavID == CharacterBehaviour.ID.SideBlock)
                            {
                                Singleton<GameManager>.Instance.trainingManager.OnCharacterStateChanged(CharacterBehaviour.ID.SideBlock);
                            }
                        }
                        if (GameModeHelper.isTraining)
                        {
                            if (this.charBehavID == CharacterBehaviour.ID.BlockAndCatch)
                            {
                                Singleton<GameManager>.Instance.trainingManager.OnCharacterStateChanged(CharacterBehaviour.ID.BlockAndCatch);
                            }
                        }
                        if (this.animationInventory != null)
                        {
                            if (GameModeHelper.singlePlay || GameModeHelper.isNotMainMode)
                            {
                                // Delayed by the block clip's ballInTime, so the shooter reacts
                                // when the hand meets the ball.
                                base.StartCoroutine(this.FalldownCoroutine(this.animationInventory.ballInTime, this.ballOwner));
                            }
                        }
                    }
                }
            }
            // Publishes the attempt. The root scale is kept only on success, so a miss plays the
            // clip unscaled.
            this.state.behaviour = this.charBehavID;
            this.state.turn = Singleton<GameManager>.Instance.state.turn;
            this.state.time = GameTime.local;
            this.state.position = VectorEx.YZero(this.position);
            this.state.yaw = this.yaw;
            this.state.velocity = Vector3.zero;
            this.state.targetVelocity = Vector3.zero;
            if (this.success)
            {
                this.state.rootAnimScale = rootAnimScale;
            }
            else
            {
                this.state.rootAnimScale = null;
            }
            this.state.lookTarget = 0u;
            this.state.forceAnimPlay = true;
            this.state.success = this.success;
            this.state.collision = false;
            this.state.mecanim = this.animationInventory.name;
            this.state.charanim = this.animationInventory.name;
            // Outside single play, the deflection is written into the state: the hand position as
            // start, the force, the block time and an optional animation name. GetForceToAdd runs
            // again here and overwrites ballAnimation and the preset index.
            if (!GameModeHelper.singlePlay)
            {
                this.state.ballPos = handPositionInWorld;
                this.state.shootfutureposition = this.state.position;
                this.state.ballVelocity = this.GetForceToAdd(out this.ballAnimation, this.shooterYaw);
                this.state.balltime = blockTime;
                this.state.ballanimation = ((this.ballAnimation != null) ? this.ballAnimation.name : null);
                this.character.m_bIsBlock = this.success;
                this.character.CharacterStop(this.character.transform.position);
            }
            else
            {
                // In single play the cancel flag mirrors the verdict instead.
                this.state.cancel = this.success;
            }
            // Reads the preset chosen by the latest GetForceToAdd; if none ran in this attempt,
            // the index from an earlier call remains.
            this.state.autoMove = Singleton<PhysicsPreset>.Instance.physicsPreset[this.selectedPhysicsPresetIndex].canRebound;
            this.state.targetPosition = this.GetMoveStopPosition();
            this.animationInventory.SetStateCategory();
            this.NotifyStateChanged(false);
            // The inventory is reset after notifying, so the next attempt has to set its category
            // and yaw constraint again.
            this.animationInventory.Reset();
        }

        public override Vec3 GetRootAnimScale()
        {
            LuaFunction luaFunction = m_Hook_GetRootAnimScale;
            Vec3 result;
            if (luaFunction != null)
            {
                // The as cast yields null when the Lua result is not a Vec3.
                result = (luaFunction.Call(new object[]
				{
					this
				})[0] as Vec3);
            }
            else
            {
                LuaFunction fix_GetRootAnimScale = m_Fix_GetRootAnimScale;
                if (fix_GetRootAnimScale != null)
                {
                    fix_GetRootAnimScale.Call(new object[]
					{
						this
					});
                }
                // Scales root motion so that the clip's hand reaches the ball predicted at now
                // plus ballInTime. Catch clips are fitted on Y and Z only, against the vector (1,
                // 0.7, 1).
                Vector3 scale = Vector3.one;
                if (this.ballOwner == null)
                {
                    // Resolves the owner lazily when this runs before TranslateBlock, as it can
                    // from the AI checks.
                    this.ballOwner = Character.GetByID(this.ball.state.charID);
                }
                float time = GameTime.local + this.animationInventory.ballInTime;
                Vector3 ballPosition = this.ball.PredictPosition(time, false);
                if (this.state.charanim == "block_catch")
                {
                    scale = this.animationInventory.CalcScaleValue(ballPosition, new Vector3(1f, 0.7f, 1f), AnimationInventory.ScaleOption.YZ, true);
                }
                else
                {
                    // The server fits X, Y and Z to the predicted ball, allowing an X of 6 for the
                    // forward shot clips and 2 for the others, with Y from the jump scale stat.
                    // Clients take only X and Z, fitted to the published target position with a
                    // limit of 10, and leave Y at 1.
                    if (base.server)
                    {
                        float x = 2f;
                        ShotBlock.Type type = this.type;
                        if (type == ShotBlock.Type.shootgood || type == ShotBlock.Type.shootbad)
                        {
                            x = 6f;
                        }
                        scale = this.animationInventory.CalcScaleValue(ballPosition, this.yaw, new Vector3(x, this.stat.verticalJumpScale, 1.1f), AnimationInventory.ScaleOption.XYZ, true);
                    }
                    else
                    {
                        Vector3 targetScale = this.animationInventory.CalcScaleValueWithOutEvent((Vector3)this.state.targetPosition, Vector3.one * 10f, AnimationInventory.ScaleOption.XYZ, false);
                        scale.x = targetScale.x;
                        scale.z = targetScale.z;
                    }
                    // Outside the catch case Y never drops below 1, so fitting can lengthen the
                    // jump but never shorten it.
                    if (scale.y < 1f)
                    {
                        scale.y = 1f;
                    }
                }
                result = scale;
            }
            return result;
        }

        protected virtual IEnumerator SendBlockedBallReq(float ballInTime, Vector3 hand, Vector3 velocity)
        {
            LuaFunction luaFunction = m_Hook_SendBlockedBallReq;
            if (luaFunction != null)
            {
                luaFunction.Call(new object[]
				{
					this,
					ballInTime,
					hand,
					velocity
				});
                // The Lua replacement runs synchronously, and the coroutine ends without waiting.
                yield break;
            }
            LuaFunction fix_SendBlockedBallReq = m_Fix_SendBlockedBallReq;
            if (fix_SendBlockedBallReq != null)
            {
                fix_SendBlockedBallReq.Call(new object[]
				{
					this,
					ballInTime,
					hand,
					velocity
				});
            }
            // Waits WATCH_TIME of game time and then reads the ballAnimation field as it stands at
            // that moment. A scripted animation sends a shoot-style request along its path.
            // Otherwise a physics request is sent from the hand with the given velocity, tagged
            // SHOTBLOCK when the chosen preset can rebound. ballInTime here is the caller's
            // blockTime.
            yield return base.WaitForGameTime(GameTime.local + ShotBlock.WATCH_TIME);
            if (this.ballAnimation != null)
            {
                this.ball.SendShootRequest(this.charBehavID, this.ballAnimation.type, this.charID, ballInTime, this.ballAnimation.name, this.ballAnimation.goalIn, this.ballAnimation.GetLooseBallTime(), false, false, this.ballAnimation.startPosition, 0f);
            }
            else if (Singleton<PhysicsPreset>.Instance.physicsPreset[this.selectedPhysicsPresetIndex].canRebound)
            {
                this.ball.SendPhysicsBallRequest(this.charID, ballInTime, this.charBehavID, hand, velocity, BallBehaviour.Type.SHOTBLOCK);
            }
            else
            {
                this.ball.SendPhysicsBallRequest(this.charID, ballInTime, this.charBehavID, hand, velocity);
            }
            yield break;
        }

        private void OnDisable()
        {
            LuaFunction luaFunction = m_Hook_OnDisable;
            if (luaFunction != null)
            {
                luaFunction.Call(new object[]
				{
					this
				});
            }
            else
            {
                LuaFunction fix_OnDisable = m_Fix_OnDisable;
                if (fix_OnDisable != null)
                {
                    fix_OnDisable.Call(new object[]
					{
						this
					});
                }
                // Collision is re-enabled only while the object stays active in the hierarchy,
                // that is, when this component alone is switched off.
                if (base.gameObject.activeInHierarchy)
                {
                    this.state.collision = true;
                }
                if (this.animationInventory != null)
                {
                    this.animationInventory.Reset();
                }
                // Always cleared so that the next block does not inherit the fever-dash clip.
                this.character.m_feverdashblock = false;
            }
        }

        public override void StartAction()
        {
            LuaFunction luaFunction = m_Hook_StartAction;
            if (luaFunction != null)
            {
                luaFunction.Call(new object[]
				{
					this
				});
            }
            else
            {
                LuaFunction fix_StartAction = m_Fix_StartAction;
                if (fix_StartAction != null)
                {
                    fix_StartAction.Call(new object[]
					{
						this
					});
                }
                Character byID = Character.GetByID(this.ball.state.charID);
                if (Singleton<GameManager>.Instance.m_bMyObserverMode)
                {
                    Character observerTarget = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                }
            }
        }

        public override void OnCircleInputChanged(bool _shootInput)
        {
            LuaFunction luaFunction = m_Hook_OnCircleInputChanged;
            if (luaFunction != null)
            {
                luaFunction.Call(new object[]
				{
					this,
					_shootInput
				});
            }
            else
            {
                LuaFunction fix_OnCircleInputChanged = m_Fix_OnCircleInputChanged;
                if (fix_OnCircleInputChanged != null)
                {
                    fix_OnCircleInputChanged.Call(new object[]
					{
						this,
						_shootInput
					});
                }
                // A shoot press while ready restarts this behaviour. ready drops only when the
                // transition is accepted, so a refused press leaves it open for another try.
                if (_shootInput && this.ready && this.skill.ProcessFBTransition(CharacterBehaviour.ID.ShotBlock, false))
                {
                    this.ready = false;
                }
            }
        }

        public override void OnAnimEvent(string evt)
        {
            LuaFunction luaFunction = m_Hook_OnAnimEvent;
            if (luaFunction != null)
            {
                luaFunction.Call(new object[]
				{
					this,
					evt
				});
            }
            else
            {
                LuaFunction fix_OnAnimEvent = m_Fix_OnAnimEvent;
                if (fix_OnAnimEvent != null)
                {
                    fix_OnAnimEvent.Call(new object[]
					{
						this,
						evt
					});
                }
                // Only the server opens the ready window, on the clip's "ready" event.
                if (base.server)
                {
                    if (evt == "ready")
                    {
                        if (!this.ready)
                        {
                            this.ready = true;
                        }
                    }
                }
            }
        }

        public override void OnAnimEnd(string animEnd)
        {
            LuaFunction luaFunction = m_Hook_OnAnimEnd;
            if (luaFunction != null)
            {
                luaFunction.Call(new object[]
				{
					this,
					animEnd
				});
            }
            else
            {
                LuaFunction fix_OnAnimEnd = m_Fix_OnAnimEnd;
                if (fix_OnAnimEnd != null)
                {
                    fix_OnAnimEnd.Call(new object[]
					{
						this,
						animEnd
					});
                }
                // Ends the attempt by clearing the ready window and the fever-dash flag. Clients
                // then fall back to default end handling, while the server moves the character to
                // CharacterMove.
                if (this.ready)
                {
                    this.ready = false;
                }
                this.character.m_feverdashblock = false;
                if (!base.server)
                {
                    base.DefaultAnimEnd(animEnd);
                }
                else
                {
                    this.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
                }
            }
        }

        private IEnumerator FalldownCoroutine(float seconds, Character victim)
        {
            LuaFunction luaFunction = m_Hook_FalldownCoroutine;
            if (luaFunction != null)
            {
                luaFunction.Call(new object[]
				{
					this,
					seconds,
					victim
				});
                yield break;
            }
            LuaFunction fix_FalldownCoroutine = m_Fix_FalldownCoroutine;
            if (fix_FalldownCoroutine != null)
            {
                fix_FalldownCoroutine.Call(new object[]
				{
					this,
					seconds,
					victim
				});
            }
            // Waits in real time, unaffected by the time scale, polling at each frame end until
            // the deadline passes.
            this.waitTime = Time.realtimeSinceStartup + seconds;
            while (Time.realtimeSinceStartup < this.waitTime)
            {
                yield return new WaitForEndOfFrame();
            }
            // In single play and non-main modes without tenacity, the shooter reacts only once the
            // ball has a PHYSICS state, meaning the deflection was sent.
            if (GameModeHelper.singlePlay || GameModeHelper.isNotMainMode)
            {
                if (!this.hasTenacity)
                {
                    BallState ballState = this.ball.Find(BallBehaviour.ID.PHYSICS);
                    if (ballState == null)
                    {
                        yield break;
                    }
                }
            }
            if (victim)
            {
                if (!base.server)
                {
                    // Clients did not run SelectAnimation, so the type is recovered from the
                    // published category. This Enum.Parse is case-sensitive and throws on a name
                    // that is not a Type member.
                    this.type = (ShotBlock.Type)Enum.Parse(typeof(ShotBlock.Type), this.character.state.category);
                }
                CharacterState.ActionType actionType = CharacterBehaviourEx.GetActionType(victim.state.behaviour);
                // Dunking shooters are handled entirely in this branch and never reach the
                // blocked-jump-shot reaction.
                if (actionType == CharacterState.ActionType.Dunk)
                {
                    // With tenacity, the pending shot requests are stopped, a cancel message is
                    // sent for the victim, and the victim's inventory is cleared. If the victim
                    // then enters Tenacity, nothing else happens.
                    if (this.hasTenacity)
                    {
                        this.hasTenacity = false;
                        this.StopSendShootReqeust();
                        ShootCancelReq shootCancelReq = new ShootCancelReq();
                        shootCancelReq.charID = victim.charID;
                        Messenger.Send<ShootCancelReq>(11000u, shootCancelReq);
                        if (victim.currentBehaviour.animationInventory != null)
                        {
                            victim.currentBehaviour.animationInventory.Reset();
                        }
                        if (victim.skill.ProcessFBTransition(CharacterBehaviour.ID.Tenacity, false))
                        {
                            yield break;
                        }
                    }
                    // A good dunk block knocks the dunker into an air fall, but only while the
                    // ball is loose in physics and the victim can take that behaviour.
                    if (this.type == ShotBlock.Type.dunkgood)
                    {
                        BallState currentBallState = Singleton<Ball>.Instance.state;
                        if (currentBallState != null && currentBallState.behaviour == BallBehaviour.ID.PHYSICS && victim.skill.CanFBBehaviour(CharacterBehaviour.ID.FalldownAir))
                        {
                            victim.skill.GetFBBehaviour<FalldownAir>().StartFalldownAir();
                        }
                    }
                    yield break;
                }
                // Any other action plays the blocked jump shot when the victim can take it.
                if (victim.skill.CanFBBehaviour(CharacterBehaviour.ID.BlockedJumpshot))
                {
                    victim.skill.GetFBBehaviour<BlockedJumpshot>().StartBlockedJumpshot();
                }
            }
            yield break;
        }

        protected Vector3 GetForceToAdd(out BallAnimation ballAnimation, float yaw)
        {
            LuaFunction luaFunction = m_Hook_GetForceToAdd;
            Vector3 result;
            if (luaFunction != null)
            {
                object[] array = luaFunction.Call(new object[]
				{
					this,
					yaw
				});
                // The Lua replacement returns the force first and the ball animation second.
                ballAnimation = (BallAnimation)array[1];
                result = (Vector3)array[0];
            }
            else
            {
                LuaFunction fix_GetForceToAdd = m_Fix_GetForceToAdd;
                if (fix_GetForceToAdd != null)
                {
                    fix_GetForceToAdd.Call(new object[]
					{
						this,
						yaw
					});
                }
                // Returns the initial velocity of the deflected ball. It picks a preset by
                // behaviour ID and the integer value of the current type, stores the chosen index,
                // and turns the preset into a force along yaw. The C# path never sets a ball
                // animation, and no matching preset yields a zero vector.
                Vector3 force = Vector3.zero;
                ballAnimation = null;
                PhysicsPreset.PhysicsPresetStruct? physicsPresetStruct = Singleton<PhysicsPreset>.Instance.SelectPreset(this.charBehavID, (int)this.type, out this.selectedPhysicsPresetIndex);
                if (physicsPresetStruct.HasValue)
                {
                    force = Singleton<PhysicsPreset>.Instance.GetForceToAdd(physicsPresetStruct.Value, yaw);
                }
                result = force;
            }
            return result;
        }

        protected virtual float GetAreaRadius(ShotBlock.Mode mode)
        {
            LuaFunction luaFunction = m_Hook_GetAreaRadius;
            float result;
            if (luaFunction != null)
            {
                result = Convert.ToSingle(luaFunction.Call(new object[]
				{
					this,
					mode
				})[0]);
            }
            else
            {
                LuaFunction fix_GetAreaRadius = m_Fix_GetAreaRadius;
                if (fix_GetAreaRadius != null)
                {
                    fix_GetAreaRadius.Call(new object[]
					{
						this,
						mode
					});
                }
                // Dunks and all other shots use separate radius formulas; see DunkGetAreaRadius
                // and jumpShotGetAreaRadius.
                float radius = 0f;
                if (mode != ShotBlock.Mode.Dunk)
                {
                    radius = this.jumpShotGetAreaRadius();
                }
                else
                {
                    radius = this.DunkGetAreaRadius();
                }
                result = radius;
            }
            return result;
        }

        protected float GetBallOutYaw(Vector3 direction, ShotBlock.Mode mode)
        {
            LuaFunction luaFunction = m_Hook_GetBallOutYaw;
            float result;
            if (luaFunction != null)
            {
                result = Convert.ToSingle(luaFunction.Call(new object[]
				{
					this,
					direction,
					mode
				})[0]);
            }
            else
            {
                LuaFunction fix_GetBallOutYaw = m_Fix_GetBallOutYaw;
                if (fix_GetBallOutYaw != null)
                {
                    fix_GetBallOutYaw.Call(new object[]
					{
						this,
						direction,
						mode
					});
                }
                float ballOutYaw;
                // Shots face along the given direction, from the predicted shooter toward the rim,
                // while dunks use the shooter's published facing and ignore the direction.
                if (mode != ShotBlock.Mode.Dunk)
                {
                    ballOutYaw = VectorEx.Yaw(direction);
                }
                else
                {
                    ballOutYaw = this.ballOwner.state.yaw;
                }
                result = ballOutYaw;
            }
            return result;
        }

        protected float GetAvailableTime(float ballOutTime, ShotBlock.Mode mode)
        {
            LuaFunction luaFunction = m_Hook_GetAvailableTime;
            float result;
            if (luaFunction != null)
            {
                result = Convert.ToSingle(luaFunction.Call(new object[]
				{
					this,
					ballOutTime,
					mode
				})[0]);
            }
            else
            {
                LuaFunction fix_GetAvailableTime = m_Fix_GetAvailableTime;
                if (fix_GetAvailableTime != null)
                {
                    fix_GetAvailableTime.Call(new object[]
					{
						this,
						ballOutTime,
						mode
					});
                }
                // Opens the window earlier than the release by the gap between ball_out and the
                // table's block_enableStart, both offsets into the shooter's clip. Example:
                // release at 10.0, ball_out at 0.5 and enableStart at 0.3 give a lead of 0.2, so
                // the window starts at 9.8. Returns 0 without an owner.
                if (this.ballOwner != null)
                {
                    CharacterAnimation.Event event_ = this.ballOwner.CurAnimEvent("ball_out");
                    float block_enableStart = this.shootDataTableRow.block_enableStart;
                    float leadTime = event_.time - block_enableStart;
                    result = ballOutTime - leadTime;
                }
                else
                {
                    result = 0f;
                }
            }
            return result;
        }

        protected virtual float GetUnavailableTime(float ballOutTime, ShotBlock.Mode mode)
        {
            LuaFunction luaFunction = m_Hook_GetUnavailableTime;
            float result;
            if (luaFunction != null)
            {
                result = Convert.ToSingle(luaFunction.Call(new object[]
				{
					this,
					ballOutTime,
					mode
				})[0]);
            }
            else
            {
                LuaFunction fix_GetUnavailableTime = m_Fix_GetUnavailableTime;
                if (fix_GetUnavailableTime != null)
                {
                    fix_GetUnavailableTime.Call(new object[]
					{
						this,
						ballOutTime,
						mode
					});
                }
                // The table's block_enableEnd, taken relative to ball_out, shifts the release
                // time. The stat formula then extends it, the calibration for the shooter's
                // position scales the length measured from startTime, and the mode cap bounds it.
                if (this.ballOwner != null)
                {
                    CharacterAnimation.Event event_ = this.ballOwner.CurAnimEvent("ball_out");
                    float block_enableEnd = this.shootDataTableRow.block_enableEnd;
                    // Example: ball_out 0.5 and enableEnd 0.6 give a gap of 0.1 after ball_out, so
                    // a release at 10.0 gives a table end of 10.1.
                    float gap = Mathf.Abs(block_enableEnd - event_.time);
                    float tableEnd;
                    if (block_enableEnd < event_.time)
                    {
                        tableEnd = ballOutTime - gap;
                    }
                    else
                    {
                        tableEnd = ballOutTime + gap;
                    }
                    float statEnd = 0f;
                    float calibration = 1f;
                    // The calibration stays 1 for any position not listed.
                    switch (this.ballOwner.gamePosition)
                    {
                        case Character.GamePosition.C:
                            calibration = this.blockCalibrateTableRow.C;
                            break;

                        case Character.GamePosition.PF:
                            calibration = this.blockCalibrateTableRow.PF;
                            break;

                        case Character.GamePosition.SF:
                            calibration = this.blockCalibrateTableRow.SF;
                            break;

                        case Character.GamePosition.PG:
                            calibration = this.blockCalibrateTableRow.PG;
                            break;

                        case Character.GamePosition.SG:
                            calibration = this.blockCalibrateTableRow.SG;
                            break;
                    }
                    float end;
                    if (mode != ShotBlock.Mode.Dunk)
                    {
                        statEnd = this.jumpShotunavailableTime(tableEnd);
                    }
                    else
                    {
                        statEnd = this.DunkunavailableTime(tableEnd);
                    }
                    // Example: with start 9.8 and a stat end of 10.2, a calibration of 1.2
                    // stretches the length 0.4 to 0.48, giving an end of 10.28; the dunk cap of
                    // 0.18 then moves the end to 9.98.
                    float scaledLength = (statEnd - this.startTime) * calibration;
                    end = this.startTime + scaledLength;
                    float maxLength = 0f;
                    switch (mode)
                    {
                        case ShotBlock.Mode.Dunk:
                        case ShotBlock.Mode.Layup:
                            maxLength = 0.18f;
                            break;

                        case ShotBlock.Mode.Middle:
                            maxLength = 0.25f;
                            break;

                        case ShotBlock.Mode.Near:
                            maxLength = 0.3f;
                            break;

                        default:
                            maxLength = 0.25f;
                            break;
                    }
                    // This is only an upper bound: an end that falls before startTime is kept,
                    // which leaves an empty window.
                    if (end - this.startTime > maxLength)
                    {
                        end = this.startTime + maxLength;
                    }
                    result = end;
                }
                else
                {
                    result = 0f;
                }
            }
            return result;
        }

        protected virtual bool CanBlockOnTime(float blockTime, float shotTime, ShotBlock.Mode mode)
        {
            LuaFunction luaFunction = m_Hook_CanBlockOnTime;
            bool result;
            if (luaFunction != null)
            {
                result = Convert.ToBoolean(luaFunction.Call(new object[]
				{
					this,
					blockTime,
					shotTime,
					mode
				})[0]);
            }
            else
            {
                LuaFunction fix_CanBlockOnTime = m_Fix_CanBlockOnTime;
                if (fix_CanBlockOnTime != null)
                {
                    fix_CanBlockOnTime.Call(new object[]
					{
						this,
						blockTime,
						shotTime,
						mode
					});
                }
                // Both bounds are inclusive. Dunks also fail when the hand arrives at or after the
                // release; for example, a window of 9.8 to 9.98 with a release at 9.9 rejects a
                // block at 9.95. success is written as well as returned.
                if (mode != ShotBlock.Mode.Dunk)
                {
                    this.success = (this.startTime <= blockTime && blockTime <= this.endTime);
                }
                else
                {
                    this.success = (this.startTime <= blockTime && blockTime <= this.endTime);
                    if (shotTime <= blockTime)
                    {
                        this.success = false;
                    }
                }
                result = this.success;
            }
            return result;
        }

        protected virtual float GetPercent(ShotBlock.Mode mode, float specific_block_prob = 0f, float specific_block_abs = 0f, float specific_resist_prob = 0f, float specific_resist_abs = 0f)
        {
            float result;
            if (this.ballOwner == null)
            {
                result = 0f;
            }
            else
            {
                // Returns the block chance as a percentage. The shot category comes from the
                // shooter's action and spot: dunk or layup; three-point outside the arc; near
                // inside the near zone; middle elsewhere. Each category supplies the shooter stat,
                // the mentor modifiers and a StatSetTable row. The specific_* arguments add to the
                // mentor values, and the caller passes zeros.
                float shootStat = 0f;
                float resistAbs = 0f;
                float blockAbs = 0f;
                StatSetTable.Row row = null;
                Vector3 shooterPosition = VectorEx.YZero(this.ballOwner.position);
                bool outsideThreePointLine = !Singleton<Stage>.Instance.IsInsideThreePointLine(shooterPosition);
                switch (CharacterBehaviourEx.GetActionType(this.ballOwner.state.behaviour))
                {
                    case CharacterState.ActionType.Dunk:
                    case CharacterState.ActionType.Layup:
                        shootStat = this.ballOwner.stat.data.dunknLayup;
                        resistAbs = this.ballOwner.GetApplySpecificStat(MentorBehaviour.ID.DunknLayupBlockResistAbs, 0f);
                        blockAbs = this.character.GetApplySpecificStat(MentorBehaviour.ID.DunknLayupBlockAbs, 0f);
                        row = StatSetTable.dunknlayup;
                        break;

                    default:
                        if (outsideThreePointLine)
                        {
                            shootStat = this.ballOwner.stat.data.threepoint;
                            resistAbs = this.ballOwner.GetApplySpecificStat(MentorBehaviour.ID.ThreepointShotBlockResistAbs, 0f);
                            blockAbs = this.character.GetApplySpecificStat(MentorBehaviour.ID.ThreepointShotBlockAbs, 0f);
                            row = StatSetTable.threepoint;
                        }
                        else
                        {
                            if (Singleton<Stage>.Instance.IsInsideNearZone(shooterPosition))
                            {
                                shootStat = this.ballOwner.stat.data.near;
                                resistAbs = this.ballOwner.GetApplySpecificStat(MentorBehaviour.ID.NearShotBlockResistAbs, 0f);
                                blockAbs = this.character.GetApplySpecificStat(MentorBehaviour.ID.NearShotBlockAbs, 0f);
                                row = StatSetTable.near;
                            }
                            else
                            {
                                shootStat = this.ballOwner.stat.data.middle;
                                resistAbs = this.ballOwner.GetApplySpecificStat(MentorBehaviour.ID.MiddleShotBlockResistAbs, 0f);
                                blockAbs = this.character.GetApplySpecificStat(MentorBehaviour.ID.MiddleShotBlockAbs, 0f);
                                row = StatSetTable.middle;
                            }
                        }
                        break;
                }
                // Each gap is how far a player exceeds the row's required stat; statGap above zero
                // means the shooter leads.
                float blockAbsSum = blockAbs + specific_block_abs;
                float blockGap = this.character.stat.data.block - row.needBlockStat;
                float resistAbsSum = resistAbs + specific_resist_abs;
                float shootGap = shootStat - row.needShootStat;
                float blockProb = 0f;
                float statGap = shootGap - blockGap;
                // Closeness of the two stat gaps, in the range 0 to 1, where 0 means equal.
                // Example: shooter stat 80 against needShootStat 50 gives 30, blocker block 70
                // against needBlockStat 50 gives 20, so statGap = 10. With blockResistRevision 10
                // this gives 10 / (10 + 10) = 0.5. A larger revision flattens the effect of a stat
                // gap.
                float closeness = (statGap == 0f) ? 0f : (Mathf.Abs(statGap) / (Mathf.Abs(statGap) + this.blockRow.blockResistRevision));
                float chance;
                // A shooter ahead on stats raises the resist probability by up to
                // maxBlockResistProb, and a blocker ahead lowers it by the same amount. Example:
                // def 0.6, max 0.2, closeness 0.5 and no mentor stats give 1 - (0.6 + 0.1) = 0.3,
                // which becomes 30 after the scaling below. Nothing here clamps the result, so it
                // can fall below 0 or rise above 100.
                if (statGap >= 0f)
                {
                    blockProb = 1f - (this.blockRow.defBlockResistProb + this.blockRow.maxBlockResistProb * closeness + resistAbsSum - blockAbsSum);
                }
                else
                {
                    blockProb = 1f - (this.blockRow.defBlockResistProb - this.blockRow.maxBlockResistProb * closeness + resistAbsSum - blockAbsSum);
                }
                chance = blockProb;
                // For dunks, each point of the shooter's base power above the blocker's removes
                // one percentage point, so a gap of 10 turns 30 into 20; a weaker dunker adds
                // points instead.
                float powerGap = this.ballOwner.stat.basedata.power - this.character.stat.basedata.power;
                if (CharacterBehaviourEx.isAction(this.ballOwner.state, CharacterState.ActionType.Dunk))
                {
                    chance -= powerGap * 0.01f;
                }
                chance *= 100f;
                result = chance;
            }
            return result;
        }

        protected float GetShootTime()
        {
            LuaFunction luaFunction = m_Hook_GetShootTime;
            float result;
            if (luaFunction != null)
            {
                result = Convert.ToSingle(luaFunction.Call(new object[]
				{
					this
				})[0]);
            }
            else
            {
                LuaFunction fix_GetShootTime = m_Fix_GetShootTime;
                if (fix_GetShootTime != null)
                {
                    fix_GetShootTime.Call(new object[]
					{
						this
					});
                }
                // Gives the absolute release time from the owner's current clip. Without a
                // ball_out event it returns the clip start, and without an owner 0.
                if (this.ballOwner != null)
                {
                    CharacterAnimation.Event event_ = this.ballOwner.CurAnimEvent("ball_out");
                    if (event_ != null)
                    {
                        result = this.ballOwner.state.time + event_.time;
                    }
                    else
                    {
                        result = this.ballOwner.state.time;
                    }
                }
                else
                {
                    result = 0f;
                }
            }
            return result;
        }

        protected BallState GetShootBallState()
        {
            LuaFunction luaFunction = m_Hook_GetShootBallState;
            BallState result;
            if (luaFunction != null)
            {
                result = (luaFunction.Call(new object[]
				{
					this
				})[0] as BallState);
            }
            else
            {
                LuaFunction fix_GetShootBallState = m_Fix_GetShootBallState;
                if (fix_GetShootBallState != null)
                {
                    fix_GetShootBallState.Call(new object[]
					{
						this
					});
                }
                // Checks in priority order: a current SHOOT state, then a queued SHOOT state, then
                // a held ball whose owner is already in the Shoot behaviour. The last case also
                // reassigns ballOwner and marks the release as not yet arrived.
                BallState ballState = null;
                if (this.ball.state.behaviour == BallBehaviour.ID.SHOOT)
                {
                    ballState = this.ball.state;
                }
                else
                {
                    if (this.ball.nextState != null && this.ball.nextState.behaviour == BallBehaviour.ID.SHOOT)
                    {
                        ballState = this.ball.nextState;
                    }
                    else
                    {
                        if (this.ball.state.behaviour == BallBehaviour.ID.OWNED)
                        {
                            this.ballOwner = Character.GetByID(this.ball.state.charID);
                            if (this.ballOwner != null && this.ballOwner.state.behaviour == CharacterBehaviour.ID.Shoot)
                            {
                                this.m_bNotArrived = true;
                                ballState = this.ball.state;
                            }
                        }
                    }
                }
                result = ballState;
            }
            return result;
        }

        public bool CanDunkBlockAI()
        {
            LuaFunction luaFunction = m_Hook_CanDunkBlockAI;
            bool result;
            if (luaFunction != null)
            {
                result = Convert.ToBoolean(luaFunction.Call(new object[]
				{
					this
				})[0]);
            }
            else
            {
                LuaFunction fix_CanDunkBlockAI = m_Fix_CanDunkBlockAI;
                if (fix_CanDunkBlockAI != null)
                {
                    fix_CanDunkBlockAI.Call(new object[]
					{
						this
					});
                }
                // A quick AI check. The owner comes from the ball singleton, the block clip is
                // fitted to the ball predicted at now plus ballInTime, and the hand must come
                // within blockHandRadious times blockHandMultiply of it.
                this.ballOwner = Singleton<Ball>.Instance.owner;
                if (this.ballOwner == null || this.ballOwner.state.charanim == null)
                {
                    result = false;
                }
                else
                {
                    this.animationInventory.SetYawConstrain(this.ball.owner, MAX_YAW);
                    float time = GameTime.local + this.animationInventory.ballInTime;
                    Vector3 ballPosition = this.ball.PredictPosition(time, false);
                    Vec3 rootAnimScale = this.GetRootAnimScale();
                    Vector3 rootPositionInWorld = this.animationInventory.GetRootPositionInWorld(ballPosition);
                    Vector3 handPositionInWorld = this.animationInventory.GetHandPositionInWorld(ballPosition);
                    float handDistance = Vector3.Distance(handPositionInWorld, ballPosition);
                    if (this.shootDataTableRow == null)
                    {
                        this.shootDataTableRow = ShootDataTable.Find_name(this.ballOwner.state.charanim);
                    }
                    // Runs after the hand was measured, so it does not affect this verdict, but it
                    // leaves type set for a later block. The fixed yaw of 100 orients its sectors.
                    this.SelectAnimation(ballPosition, this.stat.blockHandRadious * this.blockHandMultiply, 100f, handDistance);
                    bool canBlock = handDistance <= this.stat.blockHandRadious * this.blockHandMultiply;
                    if (canBlock)
                    {
                        // Only a lower bound applies: the hand may arrive at most
                        // blockTimeBeforeShoot before the release, and any time after it.
                        float afterShot = time - this.GetShootTime();
                        canBlock = (afterShot >= -ShotBlock.blockTimeBeforeShoot);
                    }
                    result = canBlock;
                }
            }
            return result;
        }

        public bool CanShotBlockAI()
        {
            LuaFunction luaFunction = m_Hook_CanShotBlockAI;
            bool result;
            if (luaFunction != null)
            {
                result = Convert.ToBoolean(luaFunction.Call(new object[]
				{
					this
				})[0]);
            }
            else
            {
                LuaFunction fix_CanShotBlockAI = m_Fix_CanShotBlockAI;
                if (fix_CanShotBlockAI != null)
                {
                    fix_CanShotBlockAI.Call(new object[]
					{
						this
					});
                }
                // Unlike the dunk check, this one needs a blockable release time first and
                // refreshes the table row when the owner's animation has changed.
                float shootTime = this.CalcShootTime();
                if (shootTime <= 0f)
                {
                    result = false;
                }
                else
                {
                    this.animationInventory.SetYawConstrain(this.ball.owner, MAX_YAW);
                    float time = GameTime.local + this.animationInventory.ballInTime;
                    Vector3 ballPosition = this.ball.PredictPosition(time, false);
                    Vec3 rootAnimScale = this.GetRootAnimScale();
                    Vector3 rootPositionInWorld = this.animationInventory.GetRootPositionInWorld(ballPosition);
                    Vector3 handPositionInWorld = this.animationInventory.GetHandPositionInWorld(ballPosition);
                    float handDistance = Vector3.Distance(handPositionInWorld, ballPosition);
                    if (this.shootDataTableRow == null || !this.shootDataTableRow.name.Equals(this.ballOwner.state.charanim))
                    {
                        this.shootDataTableRow = ShootDataTable.Find_name(this.ballOwner.state.charanim);
                    }
                    this.SelectAnimation(ballPosition, this.stat.blockHandRadious * this.blockHandMultiply, 100f, handDistance);
                    bool canBlock = handDistance <= this.stat.blockHandRadious * this.blockHandMultiply;
                    if (canBlock)
                    {
                        // The window is two-sided around the release: with 0.2 on each side, a
                        // hand arriving 0.15 before passes, and one arriving exactly 0.2 after
                        // fails.
                        float afterShot = time - shootTime;
                        canBlock = (afterShot >= -ShotBlock.blockTimeBeforeShoot && afterShot < ShotBlock.blockTimeAfterShoot);
                    }
                    result = canBlock;
                }
            }
            return result;
        }

        public bool StrongCanShotBlockAI()
        {
            LuaFunction luaFunction = m_Hook_StrongCanShotBlockAI;
            bool result;
            if (luaFunction != null)
            {
                result = Convert.ToBoolean(luaFunction.Call(new object[]
				{
					this
				})[0]);
            }
            else
            {
                LuaFunction fix_StrongCanShotBlockAI = m_Fix_StrongCanShotBlockAI;
                if (fix_StrongCanShotBlockAI != null)
                {
                    fix_StrongCanShotBlockAI.Call(new object[]
					{
						this
					});
                }
                // Runs the same position and timing judgment as TranslateBlock plus
                // StartShotBlock, without the stat roll, state writes or coroutines, and reports
                // whether a block would succeed. It still overwrites the mode, window, type,
                // success, owner, table row and inventory category. Always false during a replay.
                if (ReplayManager.isReplayingMode)
                {
                    result = false;
                }
                else
                {
                    this.m_bNotArrived = false;
                    this.ballOwner = Character.GetByID(this.ball.state.charID);
                    if (!this.ballOwner)
                    {
                        result = false;
                    }
                    else
                    {
                        this.shootDataTableRow = null;
                        if (!string.IsNullOrEmpty(this.ballOwner.state.charanim))
                        {
                            this.shootDataTableRow = ShootDataTable.Find_name(this.ballOwner.state.charanim);
                        }
                        if (this.shootDataTableRow == null)
                        {
                            result = false;
                        }
                        else
                        {
                            if (!this.CanShotBlock())
                            {
                                result = false;
                            }
                            else
                            {
                                float shootTime = this.CalcShootTime();
                                if (shootTime > 0f)
                                {
                                    if (this.m_bNotArrived && this.ballOwner != null)
                                    {
                                        CharacterAnimation.Event event_ = this.ballOwner.AnimEvent(this.ballOwner.state.mecanim, "ball_out");
                                        if (event_ != null)
                                        {
                                            shootTime = event_.time + this.ballOwner.state.time;
                                        }
                                    }
                                    if (this.CanDunkBlock())
                                    {
                                        this.mode = ShotBlock.Mode.Dunk;
                                    }
                                    else
                                    {
                                        this.mode = (ShotBlock.Mode)Enum.Parse(typeof(ShotBlock.Mode), this.shootDataTableRow.shootType, true);
                                    }
                                    this.startTime = this.GetAvailableTime(shootTime, this.mode);
                                    this.endTime = this.GetUnavailableTime(shootTime, this.mode);
                                    this.success = false;
                                    this.ballAnimation = null;
                                    this.animationInventory.SetYawConstrain(this.ball.owner, MAX_YAW);
                                    Vector3 shooterPosition = Vector3.zero;
                                    if (this.ballOwner != null)
                                    {
                                        shooterPosition = this.ballOwner.PredictPosition(this.ballOwner.state.time + this.shootDataTableRow.blockJudgeTiming);
                                    }
                                    float areaRadius = this.GetAreaRadius(this.mode);
                                    float blockAngle = this.shootDataTableRow.blockAngle;
                                    float ballOutYaw = this.GetBallOutYaw(this.rim.position - VectorEx.YZero(shooterPosition), this.mode);
                                    float subBlockRadius = this.shootDataTableRow.subBlockRadius;
                                    float subBlockAngle = this.shootDataTableRow.subBlockAngle;
                                    float distance = Vector3.Distance(this.ballOwner.position, this.character.position);
                                    this.SelectAnimation(shooterPosition, areaRadius, ballOutYaw, distance);
                                    this.animationInventory.SetCategory(this.type.ToString());
                                    float blockTime = GameTime.local + this.animationInventory.ballInTime;
                                    Vector3 rootAnimScale = (Vector3)this.GetRootAnimScale();
                                    Vector3 ballPosition = this.ball.PredictPosition(shootTime, false);
                                    Vector3 rootPositionInWorld = this.animationInventory.GetRootPositionInWorld();
                                    Vector3 handPositionInWorld = this.animationInventory.GetHandPositionInWorld();
                                    // The training description shortcut is not applied here, so
                                    // the sector tests always decide.
                                    this.success = (VectorEx.PointInArc(VectorEx.YZero(shooterPosition), areaRadius, blockAngle, ballOutYaw, this.character.position) || VectorEx.PointInArc(VectorEx.YZero(shooterPosition), subBlockRadius, subBlockAngle, ballOutYaw, this.character.position));
                                    if (this.success)
                                    {
                                        this.success = this.CanBlockOnTime(blockTime, shootTime, this.mode);
                                    }
                                    result = this.success;
                                }
                                else
                                {
                                    result = false;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        private IEnumerator DebugUIWaitForSeconds(string key, float seconds, Vector3 position, float radius, float angle, float yaw)
        {
            LuaFunction luaFunction = m_Hook_DebugUIWaitForSeconds;
            if (luaFunction != null)
            {
                luaFunction.Call(new object[]
				{
					this,
					key,
					seconds,
					position,
					radius,
					angle,
					yaw
				});
            }
            else
            {
                LuaFunction fix_DebugUIWaitForSeconds = m_Fix_DebugUIWaitForSeconds;
                if (fix_DebugUIWaitForSeconds != null)
                {
                    fix_DebugUIWaitForSeconds.Call(new object[]
					{
						this,
						key,
						seconds,
						position,
						radius,
						angle,
						yaw
					});
                }
                // Waits until the predicted release, since the caller passes shootTime minus now,
                // then draws the sector for 5 seconds and removes it.
                if (this.isDebugMode)
                {
                    yield return new WaitForSeconds(seconds);
                    DebugUI.CircularSector(key, VectorEx.YZero(position), radius, angle, yaw);
                    yield return new WaitForSeconds(5f);
                    DebugUI.RemoveCircularSector(key);
                    DebugUI.RemoveSphere("Shooter");
                }
            }
        }

        public virtual float DunkunavailableTime(float blockEnableEndTime)
        {
            LuaFunction luaFunction = m_Hook_DunkunavailableTime;
            float result;
            if (luaFunction != null)
            {
                result = Convert.ToSingle(luaFunction.Call(new object[]
				{
					this,
					blockEnableEndTime
				})[0]);
            }
            else
            {
                LuaFunction fix_DunkunavailableTime = m_Fix_DunkunavailableTime;
                if (fix_DunkunavailableTime != null)
                {
                    fix_DunkunavailableTime.Call(new object[]
					{
						this,
						blockEnableEndTime
					});
                }
                // Extends the table end by the block stat times block_timeGrowth; for example, a
                // stat of 50 with growth 0.002 adds 0.1.
                result = blockEnableEndTime + this.character.stat.data.block * this.blockRow.block_timeGrowth;
            }
            return result;
        }

        public virtual float jumpShotunavailableTime(float blockEnableEndTime)
        {
            LuaFunction luaFunction = m_Hook_jumpShotunavailableTime;
            float result;
            if (luaFunction != null)
            {
                result = Convert.ToSingle(luaFunction.Call(new object[]
				{
					this,
					blockEnableEndTime
				})[0]);
            }
            else
            {
                LuaFunction fix_jumpShotunavailableTime = m_Fix_jumpShotunavailableTime;
                if (fix_jumpShotunavailableTime != null)
                {
                    fix_jumpShotunavailableTime.Call(new object[]
					{
						this,
						blockEnableEndTime
					});
                }
                // Adds the same block bonus, then adjusts by the height race: shooter height plus
                // blockRes against blocker height plus jump stat, scaled by
                // jumpRow.block_timeGrowth. Example: table end 10.1 and bonus 0.1, with 190 + 20
                // against 200 + 30 giving −20; at a growth of 0.001 that adds 0.02, for an end of
                // 10.22.
                result = blockEnableEndTime + (this.character.stat.data.block * this.blockRow.block_timeGrowth - (this.ballOwner.charSet.height + this.shootDataTableRow.blockRes - this.character.charSet.height - this.character.stat.data.jump) * this.jumpRow.block_timeGrowth);
            }
            return result;
        }

        public virtual float DunkGetAreaRadius()
        {
            LuaFunction luaFunction = m_Hook_DunkGetAreaRadius;
            float result;
            if (luaFunction != null)
            {
                result = Convert.ToSingle(luaFunction.Call(new object[]
				{
					this
				})[0]);
            }
            else
            {
                LuaFunction fix_DunkGetAreaRadius = m_Fix_DunkGetAreaRadius;
                if (fix_DunkGetAreaRadius != null)
                {
                    fix_DunkGetAreaRadius.Call(new object[]
					{
						this
					});
                }
                // The table radius plus the block stat times block_rangeGrowth; for example, 1.0 +
                // 50 × 0.01 = 1.5.
                result = this.shootDataTableRow.blockRadius + this.character.stat.data.block * this.blockRow.block_rangeGrowth;
            }
            return result;
        }

        public virtual float jumpShotGetAreaRadius()
        {
            LuaFunction luaFunction = m_Hook_jumpShotGetAreaRadius;
            float result;
            if (luaFunction != null)
            {
                result = Convert.ToSingle(luaFunction.Call(new object[]
				{
					this
				})[0]);
            }
            else
            {
                LuaFunction fix_jumpShotGetAreaRadius = m_Fix_jumpShotGetAreaRadius;
                if (fix_jumpShotGetAreaRadius != null)
                {
                    fix_jumpShotGetAreaRadius.Call(new object[]
					{
						this
					});
                }
                // The dunk radius plus the height race scaled by the same growth: blocker height
                // and jump against shooter height and blockRes. Example: a base of 1.5 plus (200 +
                // 30 − 190 − 20) × 0.01 = 0.2 gives 1.7. A shorter blocker shrinks the radius, and
                // nothing stops it going below zero.
                result = this.shootDataTableRow.blockRadius + this.character.stat.data.block * this.blockRow.block_rangeGrowth + (this.character.charSet.height + this.character.stat.data.jump - this.ballOwner.charSet.height - this.shootDataTableRow.blockRes) * this.blockRow.block_rangeGrowth;
            }
            return result;
        }
    }
}
