using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

namespace FB
{
#if UNITY_EDITOR
    [Updatable(typeof(BlockedJumpshot), "Initialize", noargs = true)]
    [Updatable(typeof(BlockedJumpshot), "CanBehaviour", noargs = true)]
    [Updatable(typeof(BlockedJumpshot), "ProcessMultiBehaviour", noargs = true)]
    [Updatable(typeof(BlockedJumpshot), "ProcessSingleBehaviour", noargs = true)]
    [Updatable(typeof(BlockedJumpshot), "StartBlockedJumpshot")]
#endif
    public class BlockedJumpshot : CharacterBehaviour
    {
        public override ID charBehavID { get { return ID.BlockedJumpshot; } }

        private List<ID> idList = new List<ID>();
        public override bool Initialize()
        {
            var skillCommonTab = SkillCommonTable.FindAll_blocked_feedback(1);
            for (int i = 0; i < skillCommonTab.Count; i++)
            {
                idList.Add((ID)skillCommonTab[i].skill_id);
            }
            return base.Initialize();
        }

        public override bool CanBehaviour()
        {
            bool canBehaviour = idList.Contains(state.behaviour);
            canBehaviour |= state.behaviour == ID.CharacterMove || CharacterBehaviourEx.IsAction(state.behaviour, CharacterState.ActionType.Defence);

            return canBehaviour;
        }

        public override void ProcessMultiBehaviour()
        {
            StartBlockedJumpshot();
        }

        public override void ProcessSingleBehaviour()
        {
            StartBlockedJumpshot();
        }

        public void StartBlockedJumpshot()
        {
            if (!server)
            {
                return;
            }

            AnimationInventory inventory = skill.GetFBBehaviour<Shoot>().animationInventory;
            if (inventory != null)
            {
                inventory.Reset();
            }

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.position = position.YZero();
            state.yaw = (rim.position - position).Yaw();
            state.time = GameTime.local;
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.rootAnimScale = null;
            state.forceAnimPlay = true;
            state.lookTarget = 0;
            state.collision = false;

            if (GameModeHelper.singlePlay)
            {
                state.mecanim = "stun_jumpshot_fail";
                state.charanim = "stun_jumpshot_fail";
                state.targetPosition = GetMoveStopPosition();

                NotifyStateChanged();
            }
            else
            {
                state.behaviour = ID.BlockedJumpshot;
                NotifyStateChanged(true);

                state.mecanim = "stun_jumpshot_fail";
                state.charanim = "stun_jumpshot_fail";
                state.targetPosition = GetMoveStopPosition();

                character.SendCharacterStateImmediately(state);
            }
            
        }
    }
}
