using UnityEngine;
using LuaInterface;

namespace FB
{
#if UNITY_EDITOR
    [Updatable(typeof(Ceremony), "CanBehaviour", noargs = true)]
    [Updatable(typeof(Ceremony), "OnEnable", noargs = true)]
    [Updatable(typeof(Ceremony), "StartCeremonyCamera", noargs = true)]
    [Updatable(typeof(Ceremony), "StartAction", noargs = true)]
    [Updatable(typeof(Ceremony), "ProcessMultiBehaviour", noargs = true)]
    [Updatable(typeof(Ceremony), "ProcessSingleBehaviour", noargs = true)]
    [Updatable(typeof(Ceremony), "GetAnimNameWithSplitRand")]
    [Updatable(typeof(Ceremony), "GetCeremonyTableRow", noargs = true)]
    [Updatable(typeof(Ceremony), "GetAnimName", noargs = true)]
    [Updatable(typeof(Ceremony), "StartCeremony", noargs = true)]
#endif
    public class Ceremony : CharacterBehaviour
    {
        public override ID charBehavID { get { return ID.Ceremony; } }

        public override bool CanBehaviour()
        {
            if (Singleton<GameManager>.Instance.IsBuzzerBeater)
            {
                return false;
            }
            if (!server)
            {
                return false;
            }

            if (state.behaviour == ID.Ceremony)
            {
                return false;
            }

            if (ball.state.behaviour != BallBehaviour.ID.SHOOT || !ball.state.goalIn || ball.state.charID != character.charID)
            {
                return false;
            }
            GoalCeremonyTable.Row row = GetCeremonyTableRow();
            if (row == null)
            {
                return false;
            }
            string animName = ball.state.threePoint ? row.outAnimation_3pt : row.outAnimation_2pt;
            if (string.IsNullOrEmpty(animName))
            {
                return false;
            }
            return true;
        }
        private void OnEnable()
        {
            gameManager.ui.commons.presentCondition.ui.SetPanelActive(false);
        }

        private void StartCeremonyCamera()
        {
            GoalCeremonyTable.Row row = GetCeremonyTableRow();
            if (row != null)
            {
                float animLen = GetAnimLength(state.mecanim);
                Singleton<CameraManager>.Instance.StartChangeCamera(true, row.camera, character.transform, animLen);
            }
        }

        public override void StartAction()
        {
            if (!server)
            {
                StartCeremonyCamera();
            }
        }

        public override void OnAnimEnd(string animEnd)
        {
            if (Singleton<GameManager>.Instance.m_bReset && Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.AttackReady)
                character.transform.position = character.state.targetPosition;

            if (GameModeHelper.isNotMainMode)
            {
                character.input.SetControlEnable(true, true, true, true, true, true);
                // set arcade target camera to original placement
                ArcadeTargetInfo.cameraMovement.Reset();
            }

            if (ball.IsOwner(charID))
            {
                if (skill.ProcessFBTransition(ID.Dribble, false))
                    return;
            }
            else if (character.skill.ProcessFBTransition(ID.CharacterMove, false))
            {
                return;
            }
        }

        public override void ProcessMultiBehaviour()
        {
            StartCeremony();
        }
        public override void ProcessSingleBehaviour()
        {
            StartCeremony();
        }

        private string GetAnimNameWithSplitRand(string animNames)
        {
            if (string.IsNullOrEmpty(animNames))
            {
                return null;
            }
            char[] charArr = { '{', ',', '}' };
            string[] animNameArr = animNames.Split(charArr, System.StringSplitOptions.RemoveEmptyEntries);
            if (animNameArr != null && animNameArr.Length > 0)
            {
                return animNameArr[UnityEngine.Random.Range(0, animNameArr.Length)];
            }
            return null;
        }

        private GoalCeremonyTable.Row GetCeremonyTableRow()
        {
            Character c = Character.GetByID(ball.state.charID);
            if (c == null)
            {
                return null;
            }
            var rowlist = GoalCeremonyTable.FindAll_skillID((int)ball.state.charBehaviour);
            if (rowlist == null || rowlist.Count == 0)
            {
                return null;
            }
            GoalCeremonyTable.Row row = null;
            uint senceWeight = 0;
            for (int i = 0; i < rowlist.Count; ++i)
            {
                GoalCeremonyTable.Row _row = rowlist[i];
                uint weight = 0;
                if (ball.state.charID != 0 && _row.characterID == c.table.id)
                {
                    weight = 20;
                }
                else if (senceWeight < 20 && _row.characterID == 0)
                {
                    weight = 10;
                }
                if (weight > 0)
                {
                    if (_row.AnimationClip == ball.state.charanim)
                    {
                        weight += 2;
                        return _row;
                    }
                    else if (string.IsNullOrEmpty(_row.AnimationClip))
                    {
                        weight += 1;
                    }
                }
                if (senceWeight < weight)
                {
                    row = _row;
                    senceWeight = weight;
                }
            }
            return row;
        }

        public string GetAnimName()
        {
            GoalCeremonyTable.Row row = GetCeremonyTableRow();
            if (row != null)
                return GetAnimNameWithSplitRand(ball.state.threePoint ? row.outAnimation_3pt : row.outAnimation_2pt);
            return null;
        }
        private void StartCeremony()
        {
            string animName = GetAnimName();
            if (GetAnimLength(animName) == 0)
            {
                return;
            }

            character.input.SetControlEnable(false, false, false, false, false, false);

            state.behaviour = charBehavID;
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.position = position.YZero();
            state.velocity = Vector3.zero;
            state.targetVelocity = Vector3.zero;
            state.yaw = (Singleton<CameraManager>.Instance.current.transform.position - character.position).Yaw();
            state.mecanim = null;
            state.charanim = null;
            state.rootAnimScale = null;
            state.forceAnimPlay = false;
            state.lookTarget = 0;
            state.collision = true;

            state.mecanim = animName;
            state.charanim = animName;
            state.targetPosition = GetMoveStopPosition();

            NotifyStateChanged(true);

            StartCeremonyCamera();

            if (!GameModeHelper.singlePlay)
            {
                character.SendCharacterStateImmediately(state);
            }
        }
    }
}
