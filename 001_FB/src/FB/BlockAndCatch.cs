/*
 * Turns the shot-block behaviour into a block that catches the ball. It overrides the timing test,
 * the reach and time-limit formulas and the animation choice, and its SendBlockedBallReq asks for
 * ownership of the ball for this character. CanBehaviour allows it for the non-attacking side, or
 * for any side in training, while an owner holds the ball outside a rebound. ProcessMultiBehaviour
 * runs the inherited block translation, and OnAnimEnd moves the character to Dribble if it ended
 * up with the ball and to CharacterMove otherwise. Each override is wrapped by a static Lua hook
 * that replaces it and a fix function that runs before it.
 */
namespace FB
{
    using System;
    using System.Collections;
    using UnityEngine;

    public class BlockAndCatch : ShotBlock
    {
        public float m_fStartTime;

        private static LuaInterface.LuaFunction m_Hook_Initialize = null;
        private static LuaInterface.LuaFunction m_Fix_Initialize;
        private static LuaInterface.LuaFunction m_Hook_SelectAnimation;
        private static LuaInterface.LuaFunction m_Fix_SelectAnimation;
        private static LuaInterface.LuaFunction m_Hook_DunkunavailableTime;
        private static LuaInterface.LuaFunction m_Fix_DunkunavailableTime;
        private static LuaInterface.LuaFunction m_Hook_jumpShotunavailableTime;
        private static LuaInterface.LuaFunction m_Fix_jumpShotunavailableTime;
        private static LuaInterface.LuaFunction m_Hook_DunkGetAreaRadius;
        private static LuaInterface.LuaFunction m_Fix_DunkGetAreaRadius;
        private static LuaInterface.LuaFunction m_Hook_jumpShotGetAreaRadius;
        private static LuaInterface.LuaFunction m_Fix_jumpShotGetAreaRadius;
        private static LuaInterface.LuaFunction m_Hook_SendBlockedBallReq;
        private static LuaInterface.LuaFunction m_Fix_SendBlockedBallReq;
        private static LuaInterface.LuaFunction m_Hook_OnAnimEnd;
        private static LuaInterface.LuaFunction m_Fix_OnAnimEnd;
        private static LuaInterface.LuaFunction m_Hook_CanBehaviour;
        private static LuaInterface.LuaFunction m_Fix_CanBehaviour;
        private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour;

        public BlockAndCatch()
        {
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.BlockAndCatch;
            }
        }

        /// <summary>
        /// Tries the categories for ShotBlock.Type values 0, 1 and 2 in that order. For each one it
        /// recomputes blockTime as the local time plus that animation's ball-in time, overwriting
        /// the argument. A category succeeds when blockTime falls within [startTime, endTime] and,
        /// in Strict mode, also before shotTime. The first success stays selected; if none
        /// succeeds, the fail category is selected and false is returned. For example, with a
        /// window of 10.2 to 10.6 s at local time 10.0 and ball-in times of 0.1 and 0.4 s, the
        /// results are 10.1 (a miss) and then 10.4 (a hit).
        /// </summary>
        protected override bool CanBlockOnTime(float blockTime, float shotTime, ShotBlock.Mode mode)
        {
            for (int index = 0; index < 3; index++)
            {
                ShotBlock.Type type1 = (ShotBlock.Type) index;
                base.animationInventory.SetCategory(type1.ToString());
                blockTime = GameTime.local + base.animationInventory.ballInTime;
                base.success = (base.startTime <= blockTime) && (blockTime <= base.endTime);
                if (mode == ShotBlock.Mode.Strict && shotTime <= blockTime)
                {
                    base.success = false;
                }
                if (base.success)
                {
                    return base.success;
                }
            }
            base.success = false;
            base.animationInventory.SetCategory(ShotBlock.Type.fail.ToString());
            return base.success;
        }

        /// <summary>
        /// Reach for blocking a dunk: the table radius plus a fixed 0.5 plus the block stat times
        /// the range growth. For example, a radius of 1.0, a block stat of 10 and a growth of 0.02
        /// give 1.7.
        /// </summary>
        public override float DunkGetAreaRadius()
        {
            if (m_Hook_DunkGetAreaRadius != null)
            {
                object[] args = new object[] { this };
                return Convert.ToSingle(m_Hook_DunkGetAreaRadius.Call(args)[0]);
            }
            if (m_Fix_DunkGetAreaRadius != null)
            {
                m_Fix_DunkGetAreaRadius.Call(new object[] { this });
            }
            float chkpos = 0f;
            return (chkpos = ((base.shootDataTableRow.blockRadius + 0.5f) + (base.character.stat.data.block * base.blockRow.block_rangeGrowth)));
        }

        /// <summary>
        /// Latest usable block time for a dunk: the enable end time plus 0.03 plus the block stat
        /// times the time growth. For example, 2.0 with a block stat of 10 and a growth of 0.01
        /// gives 2.13.
        /// </summary>
        public override float DunkunavailableTime(float blockEnableEndTime)
        {
            if (m_Hook_DunkunavailableTime != null)
            {
                object[] objArray2 = new object[] { this, blockEnableEndTime };
                return Convert.ToSingle(m_Hook_DunkunavailableTime.Call(objArray2)[0]);
            }
            if (m_Fix_DunkunavailableTime != null)
            {
                m_Fix_DunkunavailableTime.Call(new object[] { this, blockEnableEndTime });
            }
            float bulletTime = 0f;
            return (bulletTime = ((blockEnableEndTime + 0.03f) + (base.character.stat.data.block * base.blockRow.block_timeGrowth)));
        }

        /// <summary>
        /// In observer mode the team check uses the observed character; otherwise it uses this
        /// character. The attacking side is refused except in training. The behaviour is also
        /// refused during GoalIn, and otherwise needs the base check plus an owned ball whose owner
        /// exists and is not in Rebound.
        /// </summary>
        public override bool CanBehaviour()
        {
            if (m_Hook_CanBehaviour != null)
            {
                object[] args = new object[] { this };
                return Convert.ToBoolean(m_Hook_CanBehaviour.Call(args)[0]);
            }
            if (m_Fix_CanBehaviour != null)
            {
                m_Fix_CanBehaviour.Call(new object[] { this });
            }
            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                Character characterbyid = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                if ((characterbyid != null) && characterbyid.IsAttackTeam() && !GameModeHelper.isTraining)
                {
                    return false;
                }
            }
            else if (base.character.IsAttackTeam() && !GameModeHelper.isTraining)
            {
                return false;
            }
            if (base.gameManager.state.behaviour == GameBehaviour.ID.GoalIn)
            {
                return false;
            }
            return base.CanBehaviour() && (base.ball.state.behaviour == BallBehaviour.ID.OWNED) && (base.ball.owner != null) && !(base.ball.owner.state.behaviour == CharacterBehaviour.ID.Rebound);
        }

        /// <summary>
        /// Dunk reach plus a height term: (own height + jump − owner height − blockRes) × range
        /// growth. A taller or higher-jumping blocker therefore reaches further, and a shorter one
        /// can get a smaller radius than for a dunk. For example, 2.0 + 0.5 − 1.9 − 0.3 = 0.3,
        /// which at a growth of 0.02 adds 0.006.
        /// </summary>
        public override float jumpShotGetAreaRadius()
        {
            if (m_Hook_jumpShotGetAreaRadius != null)
            {
                object[] args = new object[] { this };
                return Convert.ToSingle(m_Hook_jumpShotGetAreaRadius.Call(args)[0]);
            }
            if (m_Fix_jumpShotGetAreaRadius != null)
            {
                m_Fix_jumpShotGetAreaRadius.Call(new object[] { this });
            }
            float chkpos = 0f;
            return (chkpos = (((base.shootDataTableRow.blockRadius + 0.5f) + (base.character.stat.data.block * base.blockRow.block_rangeGrowth)) + ((((base.character.charSet.height + base.character.stat.data.jump) - base.ballOwner.charSet.height) - base.shootDataTableRow.blockRes) * base.blockRow.block_rangeGrowth)));
        }

        /// <summary>
        /// Dunk-style limit minus a height term: (owner height + blockRes − own height − jump) ×
        /// jumpRow's time growth. A blocker who out-reaches the owner makes that term negative and
        /// so gains time. For example, 1.9 + 0.3 − 2.0 − 0.5 = −0.3 adds 0.3 times that growth.
        /// </summary>
        public override float jumpShotunavailableTime(float blockEnableEndTime)
        {
            if (m_Hook_jumpShotunavailableTime != null)
            {
                object[] objArray2 = new object[] { this, blockEnableEndTime };
                return Convert.ToSingle(m_Hook_jumpShotunavailableTime.Call(objArray2)[0]);
            }
            if (m_Fix_jumpShotunavailableTime != null)
            {
                m_Fix_jumpShotunavailableTime.Call(new object[] { this, blockEnableEndTime });
            }
            float bulletTime = 0f;
            return (bulletTime = ((blockEnableEndTime + 0.03f) + ((base.character.stat.data.block * base.blockRow.block_timeGrowth) - ((((base.ballOwner.charSet.height + base.shootDataTableRow.blockRes) - base.character.charSet.height) - base.character.stat.data.jump) * base.jumpRow.block_timeGrowth))));
        }

        /// <summary>
        /// Asks the skill for the ShotBlock behaviour, discarding the result, and initializes the
        /// physics preset for this behaviour's ID before running the base initialization.
        /// </summary>
        public override bool Initialize()
        {
            if (m_Hook_Initialize != null)
            {
                object[] args = new object[] { this };
                return Convert.ToBoolean(m_Hook_Initialize.Call(args)[0]);
            }
            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(new object[] { this });
            }
            base.character.skill.GetFBBehaviour<ShotBlock>();
            Singleton<PhysicsPreset>.Instance.Initialize(this.charBehavID);
            return base.Initialize();
        }

        /// <summary>
        /// If this character owns the ball afterwards, it switches to Dribble with dribbled set,
        /// but only when Dribble is currently allowed; otherwise no transition happens here.
        /// Without the ball it returns to CharacterMove.
        /// </summary>
        public override void OnAnimEnd(string animEnd)
        {
            if (m_Hook_OnAnimEnd != null)
            {
                object[] args = new object[] { this, animEnd };
                m_Hook_OnAnimEnd.Call(args);
                return;
            }
            if (m_Fix_OnAnimEnd != null)
            {
                m_Fix_OnAnimEnd.Call(new object[] { this, animEnd });
            }
            if (base.ball.IsOwner(base.charID))
            {
                if (base.skill.CanFBBehaviour(CharacterBehaviour.ID.Dribble))
                {
                    base.skill.GetFBBehaviour<Dribble>().dribbled = true;
                    base.skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false);
                }
            }
            else
            {
                base.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
            }
        }

        /// <summary>
        /// Runs the inherited block translation, then locks input for the length of the current
        /// animation.
        /// </summary>
        public override void ProcessMultiBehaviour()
        {
            if (m_Hook_ProcessMultiBehaviour != null)
            {
                object[] args = new object[] { this };
                m_Hook_ProcessMultiBehaviour.Call(args);
                return;
            }
            if (m_Fix_ProcessMultiBehaviour != null)
            {
                m_Fix_ProcessMultiBehaviour.Call(new object[] { this });
            }
            base.TranslateBlock();
            base.DisableInputForSeconds(base.GetAnimLength(base.state.mecanim));
        }

        /// <summary>
        /// A successful block asks the ball to become owned by this character at ballInTime, tagged
        /// with this behaviour's ID. The method is an iterator with no yield after the hook check,
        /// so the request goes out on the first step Unity gives it.
        /// </summary>
        protected override IEnumerator SendBlockedBallReq(float ballInTime, Vector3 hand, Vector3 velocity)
        {
            if (m_Hook_SendBlockedBallReq != null)
            {
                m_Hook_SendBlockedBallReq.Call(new object[] { this, ballInTime, hand, velocity });
                yield break;
            }
            if (m_Fix_SendBlockedBallReq != null)
            {
                m_Fix_SendBlockedBallReq.Call(new object[] { this, ballInTime, hand, velocity });
            }
            base.ball.SendOwnBallRequest(base.charID, ballInTime, this.charBehavID);
        }

        /// <summary>
        /// Selects the shootgood type for every input, whatever the ball position, radius, yaw or
        /// distance.
        /// </summary>
        protected override void SelectAnimation(Vector3 ballOutPosition, float radius, float yaw, float distance)
        {
            if (m_Hook_SelectAnimation != null)
            {
                object[] objArray2 = new object[] { this, ballOutPosition, radius, yaw, distance };
                m_Hook_SelectAnimation.Call(objArray2);
                return;
            }
            if (m_Fix_SelectAnimation != null)
            {
                m_Fix_SelectAnimation.Call(new object[] { this, ballOutPosition, radius, yaw, distance });
            }
            base.type = ShotBlock.Type.shootgood;
        }

        /// <summary>
        /// Registers four categories. Both shootgood and fail play block_catch, so a failed timing
        /// test still shows the plain catch clip; shootbad uses block_catch_1 and left uses
        /// block_catch_2.
        /// </summary>
        public override void SetAnimationInventory(bool reset = false)
        {
            if ((base.animationInventory == null) || reset)
            {
                if (base.animationInventory == null)
                {
                    base.animationInventory = new AnimationInventory();
                }
                else
                {
                    base.animationInventory.Reset();
                }
                base.animationInventory.Initialize(base.character, this.charBehavID, AnimationInventory.StyleType.Default, new string[0]);
                base.animationInventory.AddItemToInventory(ShotBlock.Type.shootgood.ToString(), "block_catch", 0u, 1u);
                base.animationInventory.AddItemToInventory(ShotBlock.Type.shootbad.ToString(), "block_catch_1", 0u, 1u);
                base.animationInventory.AddItemToInventory(ShotBlock.Type.left.ToString(), "block_catch_2", 0u, 1u);
                base.animationInventory.AddItemToInventory(ShotBlock.Type.fail.ToString(), "block_catch", 0u, 1u);
            }
        }
    }
}
