using LuaInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace FB
{
#if ENABLE_LUA
    [Hotfix]
#endif
    [LuaInterface.NoToLuaAttribute]
    public class CharacterStatistic
    {
        private const string MIN = "min";
        private const string MAX = "max";

        private uint _level = 1;
        private FBLobby2Game.StatData _basedata = new FBLobby2Game.StatData();
        public List<Character> characterList;

        public bool m_bOnServerMarkCheck = false;
        public float m_fLastSendTime = 0;

        private Character character;
        public MeshRenderer newMark_sector120Color;
        public MeshRenderer newMark_sector180Color;
        public MeshRenderer circleRender;
        public CharacterStatuesEffect statuesEffect;
        private bool statLoaded = false;

        private int _minScoreUserBeyondAI = -1;
        private Dynamic_StatData _dynamic_data;
        private bool _shootMarked;

        private bool _goalInAfterNicePass;
        private float _aiGoalInProbability;
        private List<Character> tempShootMarkmans = new List<Character>();
        public List<Character> tempMarkingCharacters = new List<Character>();
        private List<Character> tempMarkcharacterList = new List<Character>();

        public DunkResultCounter dunkFailedCounter = new DunkResultCounter();
        public LayupResultCounter layupFailedCounter = new LayupResultCounter();
        public NomarkShotResultCounter nomark2pointShotFailedCounter = new NomarkShotResultCounter();
        public NomarkShotResultCounter nomark3pointShotFailedCounter = new NomarkShotResultCounter();
        public MarkedShotResultCounter marked2pointShotSuccessCounter = new MarkedShotResultCounter();
        public MarkedShotResultCounter marked3pointShotSuccessCounter = new MarkedShotResultCounter();
        public ThreepointShotResultCounter threepointShotSuccessCounter = new ThreepointShotResultCounter();

        public CharacterStatistic(Character _character)
        {
            Load(_character);
        }

        public CharacterStatistic(Character character, CharacterInfo characterInfo)
        {
            Load(character, characterInfo);
        }

        public uint level
        {
            get
            {
                return _level;
            }
        }

        public FBLobby2Game.StatData basedata
        {
            get
            {
                return _basedata;
            }
        }

        public Dynamic_StatData data
        {
            get
            {
                if (_dynamic_data == null)
                {
                    _dynamic_data = new Dynamic_StatData(character);
                }
                return _dynamic_data;
            }
        }

        public BasicStatTable.Row basic
        {
            get
            {
                return character.table.basicStat;
            }
        }

        public GlobalTable.Row global
        {
            get
            {
                return GlobalTable.GetAt(0);
            }
        }

        public MarkRangeTable.Row shot_noMarkTableRow
        {
            get
            {
                return MarkRangeTable.Find_name("shot_mark");
            }
        }

        public MarkRangeTable.Row range_noMarkTableRow
        {
            get
            {
                return MarkRangeTable.Find_name("range_mark");
            }
        }

        public StatSetTable.Row dunknlayupRow
        {
            get{ return StatSetTable.dunknlayup;}
        }

        public StatSetTable.Row stealRow
        {
            get{ return StatSetTable.steal;}
        }

        public StatSetTable.Row blockRow
        {
            get { return StatSetTable.block;}
        }

        public StatSetTable.Row reboundRow
        {
            get { return StatSetTable.rebound;}
        }

        public StatSetTable.Row powerRow
        {
            get { return StatSetTable.power; }
        }

        public StatSetTable.Row dribbleRow
        {
            get{ return StatSetTable.dribble;}
        }

        public StatSetTable.Row passRow
        {
            get{ return StatSetTable.pass; }
        }

        public StatSetTable.Row jumpRow
        {
            get { return StatSetTable.jump;}
        }

        public StatSetTable.Row runRow
        {
            get{ return StatSetTable.run;}
        }

        public MarkRangeTable.Row nomark
        {
            get{ return MarkRangeTable.GetAt(0);}
        }

        public float blockHandRadious
        {
            get
            {
                return GetHandRadiousByStat(data.block);
            }
        }

        public float reboundHandRadious
        {
            get
            {
                return GetHandRadiousByStat(data.rebound);
            }
        }

        public float stealArmLength
        {
            get
            {
                return GetHandRadiousByStat(data.steal);
            }
        }

        public float horizontalJumpScale
        {
            get
            {
                return Mathf.Lerp(global.minblockVelocity, global.maxblockVelocity, data.run / Define.MAX_PERCENT);
            }
        }

        public float verticalJumpScale
        {
            get
            {
                return Mathf.Lerp(global.minjumpScale, global.maxjumpScale, data.jump / Define.MAX_PERCENT);
            }
        }

        // 2015-09-30 shootMarked를 player에게만 쓰는 것으로 바꿈(CharacterManger의 ownerMarkmen으로 대체하면서)
        public bool isShootMarked(bool isShoot = false, CharacterBehaviour.ID characterBehaivourID = CharacterBehaviour.ID.None)
        {
            return CharacterManager.Instance.ExistShootMarkmans(character);
        }

        public bool shootMarked
        {
            get
            {
                return _shootMarked;
            }
        }

        public int minScoreUserBeyondAI
        {
            get
            {
                return this._minScoreUserBeyondAI;
            }
            set
            {
                this._minScoreUserBeyondAI = value;
            }
        }

        public bool goalInAfterNicePass
        {
            get
            {
                return this._goalInAfterNicePass;
            }
            set
            {
                this._goalInAfterNicePass = value;
            }
        }

        public float aiGoalInProbability
        {
            get
            {
                return this._aiGoalInProbability;
            }
            set
            {
                this._aiGoalInProbability = value;
            }
        }

        static private bool m_ignorePercentLog = true;

        public class IgnorePercentLog
        {
            private bool m_prevFlag = true;
            public IgnorePercentLog(bool bIgnore)
            {
                m_prevFlag = m_ignorePercentLog;
                m_ignorePercentLog = bIgnore;
            }
            ~IgnorePercentLog()
            {
                m_ignorePercentLog = m_prevFlag;
            }
        }

        [System.Diagnostics.Conditional("ENABLE_PERCENT_LOG")]
        public void PercentLog(string logKey, string logValue, bool forceLog = false)
        {
            if (m_ignorePercentLog) return;

            if (forceLog || character.isAI == false || (character.isAI && Define.ENABLE_NEW_PERCENT_AI_LOG))
            {
                if (GameModeHelper.singlePlay)
                {
                    UIStatisticInfo.Text(logKey, logValue);
                }
            }
        }

        [System.Diagnostics.Conditional("ENABLE_PERCENT_LOG")]
        public void PercentLog(string log, bool forceLog = false)
        {
            if (m_ignorePercentLog) return;

            if (forceLog == false)
            {
                if (!Define.ENABLE_NEW_PERCENT_LOG) return;

                // AI에 대한 사용자 로그인 경우
                if (character.isAI && !Define.ENABLE_NEW_PERCENT_AI_LOG) return;
            }
        }

        #region Method

        public int ConvertWorldToGrid(Vector3 position)
        {
            return (int)position.x + 8 + ((int)position.z - 2) * 15;
        }

        public void DrawMarkState(bool isMarked)
        {
            if (!statLoaded || Ball.Instance.owner != character)
            {
                return;
            }

            if (isMarked)
            {
                Gizmos.color = Color.red;
            }
            else
            {
                Gizmos.color = Color.green;
            }

            Gizmos.DrawLine(character.position.YZero(),
                character.position.YZero() + Quaternion.Euler(0, -global.interfereAngle / 2, 0) *
                                (Stage.Instance.rim.position - character.position).YZero().normalized * global.interfereRadius);

            Gizmos.DrawLine(character.position.YZero(),
                character.position.YZero() + Quaternion.Euler(0, global.interfereAngle / 2, 0) *
                                (Stage.Instance.rim.position - character.position).YZero().normalized * global.interfereRadius);
        }

        //힘 비교
        public float GetPowerDiff(Character opponent)
        {
            StatSetTable.Row row = StatSetTable.power;
            return (row.min + data.power * row.growthPerOne) -
                   (row.min + opponent.stat.data.power * row.growthPerOne);
        }

        //리바운드 & 파워 비교
        public float GetReboundPowerDiff(Character opponent)
        {
            return (opponent.stat.data.power + opponent.stat.data.rebound) -
                   (data.power + data.rebound);
        }


        public float AdjustStealPercent(float inPercent, Character dribbler, bool bIgnorePercentLog = true)
        {
            IgnorePercentLog i = new IgnorePercentLog(bIgnorePercentLog);

            float percent = inPercent;
            // 1. 볼을 가지고 있는 시간에 따른 보정
            if (dribbler.timeSinceBallOwned >= 3f)
            {
                float time = dribbler.timeSinceBallOwned - 2;
                percent = percent * (1 + time * 0.02f) + time * 0.01f;
            }

            // 2. 멈추어 있던 경우에 따른 보정
            if (0f < dribbler.timeSinceMoveStop && 0f < dribbler.timeSinceBallOwned)
            {
                percent = percent * (1f + (dribbler.timeSinceMoveStop * 0.15f)) + (dribbler.timeSinceMoveStop * 3f * 0.01f); // 사용자에게 혼동되는 수치다. (3배로 주고 곱한후 나누기 100)
            }

            // 3. 각도에 따른 보정
            var dribblerForward = VectorEx.FromYaw(dribbler.yaw);
            var vect = character.position - dribbler.position;
            float angle = dribblerForward.Angle0to360(vect);
            float angle1 = angle > 180 ? 360 - angle : angle;

            float ratio = 1f; // 각도에 따른 변화율
            switch(dribbler.currentBehaviour.charBehavID)
            {
                case CharacterBehaviour.ID.Keep:
                    ratio = angle1 < 155.25f? 1f : 0.6f;
                    break;
                case CharacterBehaviour.ID.Postup:
                case CharacterBehaviour.ID.Postspin:
                    ratio = angle1 < 105f ? 0.6f : 1.5f;
                    break;
                case CharacterBehaviour.ID.Receive:
                    if (dribbler.state.mecanim == "receive_overhead"
                        && !dribbler.skill.GetFBBehaviour<FB.Receive>().isJumping)
                    {
                        ratio = angle1 < 155.25f ? 1.5f : 0.6f;
                    }
                    break;
                case CharacterBehaviour.ID.Drivein:
                case CharacterBehaviour.ID.CrossoverBack:
                case CharacterBehaviour.ID.DriveinFakeBack:
                case CharacterBehaviour.ID.Dribble:
                case CharacterBehaviour.ID.Crossover:
                    bool isRightHemispheric = (angle > 180);
                    bool isRightHand = (dribbler.m_bRightHand == false);

                    bool hemispheric = (isRightHand && isRightHemispheric) || (!isRightHand && !isRightHemispheric);
                        ratio = (hemispheric && angle1 < 150f) ? 1f : 0.6f;
                    break;
            }

            float result = percent * ratio;
            return result;
        }

	    //수비자(나) --> 드리블 점수 + steal mentor dribbler;
	    //dribbler --> 드리블 점수 + steal mentor defender
        public float GetStealPercent(Character dribbler, float specificSteal_prob_sum=0.0f, float specificSteal_abs_sum=0.0f, bool bIgnorePercentLog = true)
        {
            IgnorePercentLog i = new IgnorePercentLog(bIgnorePercentLog);

            if (dribbler == null)
                return 0f;

            float defender_mentor_prob_sum = character.GetApplySpecificStat(MentorBehaviour.ID.StealPrb, 0) + specificSteal_prob_sum;
            float defender_mentor_abs_sum = character.GetApplySpecificStat(MentorBehaviour.ID.StealAbs, 0) + specificSteal_abs_sum;

            float dribbler_mentor_prob_sum = dribbler.GetApplySpecificStat(MentorBehaviour.ID.StealDefencePrb, 0);
            float dribbler_mentor_abs_sum = dribbler.GetApplySpecificStat(MentorBehaviour.ID.StealDefenceAbs, 0);

            float a1 = (stealRow.min + character.stat.data.steal * stealRow.growthPerOne) * stealRow.steal_probRevision;
            float a2 = (dribbleRow.min + dribbler.stat.data.dribble * dribbleRow.growthPerOne) * dribbleRow.steal_probRevision;

            float a7 = a1 * (1 + defender_mentor_prob_sum) + defender_mentor_abs_sum;
            float a8 = a2 * (1 + dribbler_mentor_prob_sum) + dribbler_mentor_abs_sum;

            float probability = stealRow.steal_defProb + a7 - a8;

            probability = Mathf.Max(0.05f, probability);

            probability = AdjustStealPercent(probability, dribbler);
            probability *= 100f;
            probability = Mathf.Max(5f, statuesEffect.ModifiedByStatuesEffect(probability));

            return probability;
        }

        public float GetStealAndCatchPercent(Character dribbler)
        {
            if (dribbler == null)
                return 0f;

            return 10f;
        }

        public CharacterBehaviour.ID SelectBehaviourByPercent(params CharacterBehaviour.ID[] ids)
        {
            // check
            float[] invokePercents = new float[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                invokePercents[i] = character.skill.GetInvokePercent(ids[i]);
            }
            int index = RandomEx.Range(invokePercents);
            if (index >= invokePercents.Length || index < 0)
                {
                return CharacterBehaviour.ID.None;
            }

            CharacterBehaviour.ID id = ids[index];

            float distanceToRim = Stage.Instance.DistanceToRim(character.position);
            switch (id)
            {
                case CharacterBehaviour.ID.Layup:
                case CharacterBehaviour.ID.Dunk:
                    id = DetermineDunkOrLayup();
                    if (id == CharacterBehaviour.ID.Dunk || id == CharacterBehaviour.ID.Layup)
                    {
                        bool existClosedObstructions = ExistClosedObstructions();
                        if (distanceToRim > 1.5f && existClosedObstructions)
                        {
                            id = CharacterBehaviour.ID.FailedShoot;
                            break;
                        }
                    }

                    if (!character.skill.CanFBBehaviour(id))
                    {
                        // find another existing id
                        for (int i = 0; i < ids.Length; i++)
                        {
                            CharacterBehaviour.ID other = ids[i];
                            if (character.skill.CanFBBehaviour(other))
                            {
                                id = ids[i];
                            }
                        }
                    }
                    break;
            }

            return id;
        }

        private bool ExistClosedObstructions()
        {
            List<Character> charactersInTriangle = character.stat.GetMarkingCharacters(character.position,
                                                                                       Stage.Instance.rim.position,
                                                                                       global.obstructionAngle,
                                                                                       global.obstructionRadius);

            for (int i = 0; i < charactersInTriangle.Count; i++)
            {
                if (charactersInTriangle[i].state.behaviour == CharacterBehaviour.ID.CharacterMove
                    || charactersInTriangle[i].state.behaviour == CharacterBehaviour.ID.Defstance)
                {
                    return true;
                }
            }

            return false;
        }

        private CharacterBehaviour.ID DetermineDunkOrLayup()
        {
            CharacterBehaviour.ID result = DetermineDunkOrLayupByUserControl();

            switch (result)
            {
                case CharacterBehaviour.ID.Dunk:
                    float invokePercent = character.skill.GetInvokePercent(result);
                    bool percent = RandomEx.Percent(invokePercent);

                    if (percent)
                    {
                        // 먼 위치에서 찬 덩크 시도의 경우 셋팅
                        float distanceToRim = Stage.Instance.DistanceToRim(character.position);
                        if (Define.IsInFarDunkZone(distanceToRim))
                        {
                            // 던지는 동작 포지션
                            if (character.IsContainFBBehaviour(CharacterBehaviour.ID.Floater))
                            {
                                result = CharacterBehaviour.ID.Floater;
                                break;
                            }
                            else if (character.gamePosition != Character.GamePosition.PF)
                            {
                                result = CharacterBehaviour.ID.Shoot;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // 덩크를 시도했으나 덩크 확률에 탈락한 경우
                        if (character.skill.CanFBBehaviour(CharacterBehaviour.ID.Layup))
                        {
                            result = CharacterBehaviour.ID.Layup;
                        }
                        else
                        {
                            result = CharacterBehaviour.ID.Shoot;
                        }
                    }
                    break;
                case CharacterBehaviour.ID.Layup:
                    if (character.skill.CanFBBehaviour(CharacterBehaviour.ID.Layup))
                    {
                        result = CharacterBehaviour.ID.Layup;
                    }
                    else
                    {
                        result = CharacterBehaviour.ID.Shoot;
                    }
                    break;
            }

            return result;
        }

        private CharacterBehaviour.ID DetermineDunkOrLayupByUserControl(bool bIgnorePercentLog = true)
        {
            IgnorePercentLog i = new IgnorePercentLog(bIgnorePercentLog);

            CharacterBehaviour.ID result = CharacterBehaviour.ID.Shoot;

            Vector3 right = (Stage.Instance.rim.position.YZero() - character.transform.position.YZero());
            float angleSelfWithForward = Vector3.Angle(right, character.input.move.YZero());
            float AngleToRimWithForwardMin = 45.0f;
            AngleToRimWithForwardMin = Mathf.Min(45.0f, AngleToRimWithForwardMin);
            bool CanDunk = angleSelfWithForward <= AngleToRimWithForwardMin;
            if (CanDunk)
            {
                result = CharacterBehaviour.ID.Dunk;
            }

            bool CanLayup = angleSelfWithForward > 90 - AngleToRimWithForwardMin &&
                            angleSelfWithForward < 90 + AngleToRimWithForwardMin;
            if (CanLayup)
            {
                result = CharacterBehaviour.ID.Layup;
            }
            return result;
        }

        /// <summary>
        /// 슛 패널티가 주어지는 조건(골대와 가까운거리)에서 슛이 터지는 게 덩크, 레이업 스킬 이외는 모두 존재
        /// 근거리에서 슛 패널티를 줄 수 있는 조건
        /// </summary>
        private float ApplyShootPenalties(float inPercent, CharacterBehaviour.ID id, Vector3 shootPos, bool threepoint, bool bIgnorePercentLog = true)
        {
            IgnorePercentLog i = new IgnorePercentLog(bIgnorePercentLog);

            CharacterState.ActionType actionType = id.GetActionType();
            SkillProbTable.Row skillProbTable;
            skillProbTable = SkillProbTable.Find_FBMessage((int)id);

            var rim = Stage.Instance.rim.position.YZero();
            var distanceToRim = Vector3.Distance(shootPos, rim);

            // 마킹 적용 비율
            float markApplyRate = 0;
            float markPercent = 0;
            {
                // 설정값이 0이 아니면 실행
                markPercent = skillProbTable.markApplyRate > 0.0f ? GetMarkedPercent(shootPos, true, id, true) : 0;
                markApplyRate += markPercent;
                bool marked = (markPercent != 0);
                if (GameModeHelper.singlePlay)
                {
                    Ball.Instance.state.marked = marked;
                    Ball.Instance.nomark_shoot = !marked;
                }
                if (marked)
                {
                    marked2pointShotSuccessCounter.SetActive(!threepoint);
                    marked3pointShotSuccessCounter.SetActive(threepoint);
                }
                else
                {
                    nomark2pointShotFailedCounter.SetActive(!threepoint);
                    nomark3pointShotFailedCounter.SetActive(threepoint);
                }
            }

            // 거리에 따른 슛 패널티
            float penaltyByDistance = 0f;
            // "어시스트", "페인팅": 골대와 어느정도 가까운거리에서 시도. 덩크, 레이업은 제외
            // "일반", "3점", "미시op": 골대와 어느정도 떨어질 거리에서 시도, 덩크, 레이업은 제외
            if (actionType != CharacterState.ActionType.Dunk
                && actionType != CharacterState.ActionType.Layup
                && Stage.Instance.IsInsideNearZone(shootPos) == false)
            {
                if(threepoint)
                {
                    if (shootPos.z >= Stage.Instance.GetThreepointRectMinZ())
                    {
                        penaltyByDistance = -Mathf.Max(0.0f, distanceToRim - 6.70f) * 0.02f;
                    }
                    else
                    {
                        penaltyByDistance = -Mathf.Max(0.0f, distanceToRim - 7.24f) * 0.02f;
                    }
                }
                else
                {
                    penaltyByDistance = -Mathf.Max(0.0f, distanceToRim - 3.5f) * 0.07f;
                }
            }
            markApplyRate += penaltyByDistance;

            // 피벗모션후 카운트 수에 따른 슛 패널티
            float penaltyByFakeCount = 0f;
            if (CharacterBehaviourEx.GetActionType(id) == CharacterState.ActionType.Jumpshot
                && Ball.Instance.countingMachine.count > 0)
            {
                penaltyByFakeCount = Ball.Instance.countingMachine.fakePenalty;
                markApplyRate += penaltyByFakeCount;
            }

            float result = inPercent * (1 + penaltyByDistance) * (1 + markPercent) * (1 + penaltyByFakeCount);
            return result;
        }

        /// <summary>
        /// 슛 성공/실패 연전 패널티 적용
        /// </summary>
        /// <param name="inPercent"></param>
        /// <returns></returns>
        public float ApplyShotResultRewardsPercent(float inPercent)
        {
            float result = inPercent;

            if (dunkFailedCounter.bActivated || layupFailedCounter.bActivated)
            {
                if (dunkFailedCounter.bActivated)
                {
                    result = dunkFailedCounter.ApplyPercent(this, inPercent, true);
                }
                if (layupFailedCounter.bActivated)
                {
                    result = layupFailedCounter.ApplyPercent(this, inPercent, true);
                }
            }
            else if (nomark2pointShotFailedCounter.bActivated || nomark3pointShotFailedCounter.bActivated)
            {
                if (nomark2pointShotFailedCounter.bActivated)
                {
                    result = nomark2pointShotFailedCounter.ApplyPercent(this, inPercent, true);
                }
                else if (nomark3pointShotFailedCounter.bActivated)
                {
                    result = nomark3pointShotFailedCounter.ApplyPercent(this, inPercent, true);
                }
            }
            else if (marked2pointShotSuccessCounter.bActivated || marked3pointShotSuccessCounter.bActivated)
            {
                if (marked2pointShotSuccessCounter.bActivated)
                {
                    result = marked2pointShotSuccessCounter.ApplyPercent(this, inPercent, true);
                }
                else if (marked3pointShotSuccessCounter.bActivated)
                {
                    result = marked3pointShotSuccessCounter.ApplyPercent(this, inPercent, true);
                }
            }

            if (threepointShotSuccessCounter.bActivated)
            {
                result = threepointShotSuccessCounter.ApplyPercent(this, result, true);
            }
            return result;
        }

        public float ApplyNicePassPercent(float inPercent, bool showlog = true, bool bIgnorePercentLog = true)
        {
            IgnorePercentLog i = new IgnorePercentLog(bIgnorePercentLog);

            float result = inPercent;

            Ball ball = Ball.Instance;
            Character ballHolder = Character.GetByID(ball.state.charID);

            if (Ball.Instance.state.nicePass && ballHolder != null)
            {
                float nicePass_ratio = Ball.Instance.state.nicepassPercent;
                result = passRow.nicepass_defShootProb + inPercent * (1 + nicePass_ratio);
            }
            return result;
        }

        public float ApplyWideopenPercent(float InPercent, bool showlog = true, bool bIgnorePercentLog = true)
        {
            IgnorePercentLog i = new IgnorePercentLog(bIgnorePercentLog);
            if (GameModeHelper.isTraining == true)
                return InPercent;

            float result = InPercent;
            bool isWideOpen = true;
            Vector3 rimVector = Stage.Instance.rim.position.YZero() - character.transform.position.YZero();
            List<Character> defenders = Character.GetAllByTeam(character.opponentTeam);
            
            for (int j = 0; j < defenders.Count; j++)
            {
                Vector3 defenderVector = defenders[j].transform.position.YZero() - character.transform.position.YZero();

                bool pointInArc = character.position.PointInArc(global.wideopenDistance, global.wideopenAngle, VectorEx.Yaw(rimVector), defenders[j].position);

                if (pointInArc)
                {
                    isWideOpen = false;
                    break;
                }
            }
            
            if (isWideOpen)
            {
                result = InPercent * (1 + global.wideopen_per) + global.wideopen_abs;
            }

           
            if (GameModeHelper.singlePlay)
            {
                Ball.Instance.state.wideopen = isWideOpen;
                Ball.Instance.wideopen_shoot = isWideOpen;
            }

            return result;
        }

        public float GetShootPercent(CharacterBehaviour.ID id, float specificShot_prob_sum=0f, float specificShot_abs_sum=0f)
        {
            return GetShootPercent(id, character.position, specificShot_prob_sum, specificShot_abs_sum);
        }

        //2014.02.28 데이터 방식 개편 작업
        public float GetShootPercent(CharacterBehaviour.ID id, Vector3 ballOutPos, float specificShot_prob_sum = 0f, float specificShot_abs_sum = 0f, bool bIgnorePercentLog =true)
        {
            IgnorePercentLog i = new IgnorePercentLog(bIgnorePercentLog);

            statuesEffect.currentEffected = CharacterStatuesEffect.Effect.None;
            statuesEffect.effectiveProbability = 0;

            // AI 패스 차단 드라이브인의 슛 확률 부여
            float percent = 0f;
            if (this.GetAIRestrictionOrNicePassShootPercent(out percent))
            {
                return percent;
            }

            float statusVar = 0.0f;
            float mentorProb = 0.0f;
            float mentorAbs = 0.0f;
            string key = "middle";

            Vector3 rimPosition = Stage.Instance.rim.position.YZero();
            Vector3 shootPos = ballOutPos.YZero();

            var hoopDistance = Vector3.Distance(shootPos, rimPosition);
            bool threepoint = !Stage.Instance.IsInsideThreePointLine(shootPos);

            this.dunkFailedCounter.SetActive(false);
            this.layupFailedCounter.SetActive(false);

            this.nomark2pointShotFailedCounter.SetActive(false);
            this.nomark3pointShotFailedCounter.SetActive(false);

            this.marked2pointShotSuccessCounter.SetActive(false);
            this.marked3pointShotSuccessCounter.SetActive(false);

            this.threepointShotSuccessCounter.SetActive(false);

            switch (id.GetActionType())
            {
                case CharacterState.ActionType.Dunk:
                case CharacterState.ActionType.Layup:
                    statusVar = character.stat.data.dunknLayup;

                    mentorProb = character.GetApplySpecificStat(MentorBehaviour.ID.DunknLayupPrb, 0);
                    mentorAbs = character.GetApplySpecificStat(MentorBehaviour.ID.DunknLayupAbs, 0);

                    key = "dunknlayup";

                    if(CharacterBehaviourEx.GetActionType(id) == CharacterState.ActionType.Dunk)
                        this.dunkFailedCounter.SetActive(true);
                    if (CharacterBehaviourEx.GetActionType(id) == CharacterState.ActionType.Layup)
                        this.layupFailedCounter.SetActive(true);

                    break;
                default:
                    if (threepoint)
                    {
                        statusVar = character.stat.data.threepoint;
                        mentorProb = character.GetApplySpecificStat(MentorBehaviour.ID.ThreepointShotPrb, 0);
                        mentorAbs = character.GetApplySpecificStat(MentorBehaviour.ID.ThreepointShotAbs, 0);

                        key = "threepoint";

                        this.threepointShotSuccessCounter.SetActive(true);
                    }
                    else if (Stage.Instance.IsInsideNearZone(shootPos))
                    {
                        statusVar = character.stat.data.near;
                        mentorProb = character.GetApplySpecificStat(MentorBehaviour.ID.NearShotPrb, 0);
                        mentorAbs = character.GetApplySpecificStat(MentorBehaviour.ID.NearShotAbs, 0);

                        key = "near";
                    }
                    else
                    {
                        statusVar = character.stat.data.middle;
                        mentorProb = character.GetApplySpecificStat(MentorBehaviour.ID.MiddleShotPrb, 0);
                        mentorAbs = character.GetApplySpecificStat(MentorBehaviour.ID.MiddleShotAbs, 0);

                        key = "middle";
                    }
                    break;
            }

            //2014.03.07 : 동상 중복 적용이될 경우 초록색으로 표시하도록 처리 
            if (mentorProb != 0 || mentorAbs != 0)
            {
                statuesEffect.currentEffected = CharacterStatuesEffect.Effect.SkillLevelUp;
            }

            var row = StatSetTable.Find_name(key);
            var skillProbTable = SkillProbTable.Find_FBMessage((int)id);

            // final minimum 적용 
            float _final_prob_shoot = mentorProb + specificShot_prob_sum +
                        skillProbTable.penalty_per + character.GetApplySpecificStat(MentorBehaviour.ID.AllShootProb, 0);
            float _final_abs_shoot = mentorAbs + specificShot_abs_sum +
                        skillProbTable.penalty_abs + character.GetApplySpecificStat(MentorBehaviour.ID.AllShootAbs, 0);
            float minFinal = row.min + statusVar * row.growthPerOne;
            float final = minFinal * (1 + _final_prob_shoot) + _final_abs_shoot;

            final = ApplyShootPenalties(final, id, shootPos, threepoint);

            
            float finalBeforeStatusBonus = final;

            final = ApplyShotResultRewardsPercent(final);
            final = ApplyNicePassPercent(final);

            float breforeNicePass = finalBeforeStatusBonus;
            float finalNicePass = ApplyNicePassPercent(finalBeforeStatusBonus, false);
            float nicePassRate = finalNicePass - breforeNicePass;
            if (nicePassRate > 0)
            {
                //StatusEffect로 인한 슛 확률 향상이 있을 경우 아이콘 표시와 보정치 퍼센티지를 보내준다.
                statuesEffect.currentEffected = CharacterStatuesEffect.Effect.NicePass;
                statuesEffect.effectiveProbability = nicePassRate * 100f;		//퍼센티지 적용
            }

            bool longThreePoint = hoopDistance >= 8.5f; //8.5이상은 Wideopen타게팅 계산이 달라진다.

            if (longThreePoint == false && CharacterBehaviourEx.GetActionType(id) == CharacterState.ActionType.Jumpshot)
            {
                float firstFinalBeforeWideopen = finalNicePass;
                final = ApplyWideopenPercent(final);
                float firstFinalAfterWideopen = ApplyWideopenPercent(firstFinalBeforeWideopen, false);		//StatusEffect로 인한 슛 확률 향상이 있을 경우 아이콘 표시
                float firstWideopenRate = firstFinalAfterWideopen - firstFinalBeforeWideopen;
                if (firstWideopenRate > 0)
                {
                    // 마킹으로 인한 슛 확률 향상 이펙트와 보정치 퍼센티지를 보내준다.
                    statuesEffect.currentEffected = CharacterStatuesEffect.Effect.WideOpen;
                    statuesEffect.effectiveProbability = firstWideopenRate * 100f;    // 퍼센티지 적용
                }
            }

            // 3점을 넘어간 슛 확률 변경
            if (longThreePoint)
            {
                final = 0.05f;
            }

            final = Mathf.Max(0.05f, final);
            float final100 = final * 100f;
            final100 = statuesEffect.ModifiedByStatuesEffect(final100, threepoint);
            return final100;
        }

        public static float GetReboundStatDiff(Character charA, Character charB)
        {
            if (charA == null || charB == null)
            {
                return 1;
            }

            float statDiff = (charA.stat.data.rebound - charB.stat.data.rebound);
            float reboundProb = (statDiff == 0) ? 0 : StatSetTable.rebound.maxReboundProb * (statDiff / (statDiff + StatSetTable.rebound.reboundRevision));

            return ((1 + reboundProb) * 0.5f);
        }

        public float GetReboundPercent(Character character, bool bIgnorePercentLog = true)
        {
            IgnorePercentLog i = new IgnorePercentLog(bIgnorePercentLog);

            float current = reboundRow.min + character.stat.data.rebound * reboundRow.growthPerOne;
            float reboundPercent = 0.8f + current / (current + 350f);
            reboundPercent *= 100;
            return reboundPercent;
        }

        public float GetReboundDistance(CharacterBehaviour.ID behavID = CharacterBehaviour.ID.None, bool bIgnorePercentLog = true)
        {
            IgnorePercentLog i = new IgnorePercentLog(bIgnorePercentLog);

            float _reboundStat = data.rebound;

            //2013.11.27 : 치아웃 리바운드 거리 보정
            if (behavID == CharacterBehaviour.ID.Chipout)
            {
                _reboundStat += global.Chipout_Bonus_ABS;
            }

            float heightCorrection = character.charSet.height * reboundRow.char_height_Multi * 0.01f + reboundRow.char_height_add;
            float reboundDistance = (reboundRow.min + _reboundStat * reboundRow.growthPerOne) * reboundRow.rebound_RangeGrowth;
            float jumpDistance = (jumpRow.min + data.jump * jumpRow.growthPerOne) * jumpRow.rebound_RangeGrowth;
            float reboundRange = heightCorrection + reboundDistance + jumpDistance;

            return reboundRange;
        }

        public float GetMarkedPercent(Vector3 pos, bool isShoot = false, CharacterBehaviour.ID characterBehaviourID = CharacterBehaviour.ID.None, bool bIgnorePercentLog = true)
        {
            IgnorePercentLog i = new IgnorePercentLog(bIgnorePercentLog);

            var markTableRow = SkillProbTable.Find_FBMessage((int)characterBehaviourID);
            if (markTableRow == null)
            {
                TypeDebug.err(TypeDebug.LogType.Exception, "markTable dosen't have this column (" + characterBehaviourID.ToString() + ")");
                return 0;
            }
            if (markTableRow.affectMark == false)
            {
                return 0;
            }

            float result = 0f;
            float result_abs = 0f;
            float result_prob = 0f;

            Character char_new = null;


            tempShootMarkmans.Clear();
            CharacterManager.Instance.GetShootMarkmans(this.character, ref tempShootMarkmans);
            for (int j = 0; j < tempShootMarkmans.Count; ++j)
            {
                var mark = tempShootMarkmans[j];
                var markStatus = mark.stat.statuesEffect.GetPassiveBehaviour(PassiveBehaviour.ID.Mark);
                float pp_markStatus = Mathf.Min(0f, markStatus.data.param1);
                var pp_skillStat = mark.GetApplySpecificStat(MentorBehaviour.ID.MarkPrb, 0);
                var markProbability = (pp_markStatus + pp_skillStat) * markTableRow.markApplyRate;

                
                float pp_markStatus_old = Mathf.Min(0f, char_new ? char_new.stat.statuesEffect.GetPassiveBehaviour(PassiveBehaviour.ID.Mark).data.param1 : 0f);
                float pp_skillStat_old = char_new ? (char_new.GetApplySpecificStat(MentorBehaviour.ID.MarkPrb, pp_markStatus_old)) * markTableRow.markApplyRate : 0;

                // 1. 최대 확률에 제일 가까운 사람을 넣는다. ==> 속도:중 ::: 정확도: 낮음
                if (Mathf.Abs(markProbability) >= Mathf.Abs(pp_skillStat_old))
                {
                    char_new = mark;
                    result_abs = pp_markStatus;
                    result_prob = pp_skillStat;

                    result = markProbability;
                }
            }

            if (GameModeHelper.singlePlay && result != 0)
            {
                var value = char_new.stat.statuesEffect.GetPassiveBehaviour(PassiveBehaviour.ID.Mark);
                if (null != value)
                {
                    Ball.Instance.passiveSkillId = (uint)value.data.id;
                }
            }
            

            // 2. 2명 이상 마킹되어 있을 경우 1.3배 더 마킹된 패널티
            if (tempShootMarkmans.Count >= 2)
            {
                result *= 1.3f;
            }

            // 3. 스킬 레벨에 따른 패널티
            float skillLevelMarkPrb = 1f;
            var behaviour = character.GetFBBehaviour(characterBehaviourID);
            if (behaviour != null)
            {
                skillLevelMarkPrb = SkillCommonTable.GetMarkRate(characterBehaviourID, (int)behaviour.level);

                result *= skillLevelMarkPrb;
            }

            return result;
        }

        public List<Character> GetMarkingCharacters(Vector3 characterPosition, Vector3 targetPosition, float angle, float radius)
        {
            tempMarkingCharacters.Clear();

	        //2014.05.15 : 삼각형 영역 만들어주는 부분 자체의 수정이 있어서 마킹 쪽 타겟팅이 이상해졌음.
            Vector3 direction = targetPosition - characterPosition;
            float yaw = direction.Yaw();


            // 화면 방향 AI 마킹 (치팅키)
            if( targetPosition == Vector3.zero )
            {
                direction = character.positioner.transform.position;
                yaw = character.yaw;
                if( angle < 0 )
                    yaw = -yaw;
            }


            var chars = Character.GetAllByTeam(character.opponentTeam);
            for (int i = 0; i < chars.Count; ++i)
            {
                var target = chars[i];

                var targetPos = target.position;
                bool inside = characterPosition
                    .PointInArc(radius, angle, yaw, targetPos); //yaw 사용.

                if (DebugUI.isOn)
                    DebugUI.CircularSector("GetMarkingCharacters", character.position.YZero(), radius, angle, yaw);

                if (inside)
                {
                    if (DebugUI.isOn)
                        DebugUI.Sphere("Marked Target", target.headBone.position, 0.1f, ColorEx.DeepPink);

                    tempMarkingCharacters.Add(target);
                }
            }

            return tempMarkingCharacters;
        }

        private bool CheckNewMarkTargetEnter(Character newChar)
        {
            if( character.mark.MarkTargetList.Count <= 0 )
                return true;

            for(int i = 0; i < character.mark.MarkTargetList.Count; ++i)
            {
                var car = character.mark.MarkTargetList[i];
                if (car != null && newChar.charID != car.charID)
                {
                    return true;
                }
            }

            return false;
        }

        private bool CheckNewMarkerEnter(Character newChar)
        {
            if( character.mark.characterListMark.Count <= 0 )
                return true;

            for(int i = 0; i < character.mark.characterListMark.Count; ++i)
            {
                var car = character.mark.characterListMark[i];
                if (car != null && newChar.charID == car.charID)
                {
                    return false;
                }
            }

            return true;
        }

        public void SendMarkCheck(uint AttackerUID)
        {
            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                return;
            }

            Mark_Check _mark_check = new Mark_Check();
            _mark_check.marktargetcharID = AttackerUID;

            //상대팀의 유저만 자신을 주시하게끔 한다.
            if (AttackerUID == Character.user.charID)
            {
                var chars = Character.GetAll();
                for (int i = 0; i < chars.Count; ++i)
                {
                    var char_other = chars[i];
                    if (char_other.team == character.team)
                        continue;

                    _mark_check.markcharID.Add(char_other.charID);
                }
            }
            else if (AttackerUID != Character.user.charID)
            {
                _mark_check.markcharID.Add(Character.user.charID);
            }

            m_bOnServerMarkCheck = true;
            m_fLastSendTime = GameTime.local;

            Messenger.Send<Mark_Check>(Message.Channel.CHARACTER_CLIENT(Character.user.charID), _mark_check);
        }

        /// <summary>
        /// 원격 유저 마킹 타겟에 대한 정보가 없을 경우 설정된다.
        /// 이 정보는 Mark_Check 메시지 수행에서 사용된다.
        /// </summary>
        void SetMarkTarget()
        {
            float mintDistance = 10000;
            Vector3 myPosition = character.transform.position;
            myPosition.y = 0;

            var chars = Character.GetAll();
            for (int i = 0; i < chars.Count; ++i)
            {
                var check = chars[i];
                
                //팀이 같으면 넘어감
                if (check.team == character.team)
                    continue;

                //마킹 분석 시점 : 무조건 마킹 대상이 Attact team일 때의 시간임
                if (check.IsAttackTeam())
                {
                    Vector3 checkPosition = check.transform.position;
                    checkPosition.y = 0;
                    float d = Vector3.Distance(myPosition, checkPosition);

                    if (mintDistance > d)
                    {
                        character.m_uDefenceTargetID = check.charID;
                        mintDistance = d;
                    }
                }
            }
        }

        /// <summary>
        /// 마킹 타겟팅에 대한 색상 표현 처리 부분
        /// </summary>
        public void RenderMarkTarget()
        {
            for(int i = 0; i < character.mark.MarkTargetList.Count; ++i)
            {
                var car = character.mark.MarkTargetList[i];
                if (car != null)
                {
                    newMark_sector120Color = car.mark.circularSectorMeshRenderer;
                    newMark_sector120Color.material.color = CharacterManager.Instance.markOncolor;
                }
            }
        }

        public void RemoveRenderMarkTarget(Character RemoveTaget)
        {
            if (RemoveTaget != null)
            {
                newMark_sector120Color = RemoveTaget.mark.circularSectorMeshRenderer;
                newMark_sector120Color.material.color = CharacterManager.Instance.markOffcolor;
            }
        }

        public void GetMarkingCharactersUI()
        {
            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                return;
            }

            if (m_bOnServerMarkCheck && GameModeHelper.singlePlay == false)
            {
                // 로컬 게임이 아니고, 서버에서 마킹 체크 처리가 들어온 경우에는 아무짓도 하지 않고 리턴!!
                return;
            }

            if (CharacterManager.Instance.UserIsAttackTeam())
            {
                var RimVec = Stage.Instance.rim.position.YZero() - this.character.position.YZero();
                float Yaw = VectorEx.Yaw(RimVec);

                bool bFind = CharacterManager.Instance.GetShootMarkmans(character, ref tempMarkcharacterList);
                for (int i = 0; i < tempMarkcharacterList.Count; ++i)
                {
                    if (tempMarkcharacterList[i].mark == null)
                        continue;

                    bool check = CheckNewMarkerEnter(tempMarkcharacterList[i]);
                    if (check && !Singleton<GameManager>.Instance.m_bMyObserverMode)     // 변경된 마킹 수비수에 대해서 데이터 갱신
                    {
                        SendMarkCheck(Character.user.charID);
                    }
                }
            }
            else if (GameModeHelper.singlePlay)
            {
                Character markCharacter = character.markCharacter_single;

                if (markCharacter != null)
                {
                    Vector3 markCharacter_vec = markCharacter.transform.position.YZero();
                    Vector3 RimVec = Stage.Instance.rim.position.YZero() - markCharacter_vec;
                    float Yaw = VectorEx.Yaw(RimVec);

                    bool bFind = CharacterManager.Instance.IsInShootMarkRange(markCharacter_vec, this.character.transform.position, Yaw);
                    if (bFind)
                    {
                        newMark_sector120Color = markCharacter.mark.circularSectorMeshRenderer;
                        newMark_sector120Color.material.color = CharacterManager.Instance.markOncolor;
                    }
                    else
                    {
                        newMark_sector120Color = markCharacter.mark.circularSectorMeshRenderer;
                        newMark_sector120Color.material.color = CharacterManager.Instance.markOffcolor;
                    }
                }
            }
            else
            {
                uint markCharacterID = character.m_uDefenceTargetID;
                if (markCharacterID <= 0)
                {
                    SetMarkTarget();

                    markCharacterID = character.m_uDefenceTargetID;
                }

                Character markCharacter = Character.GetByID(markCharacterID);
                if (markCharacter)
                {
                    Vector3 markCharacter_vec = markCharacter.transform.position.YZero();
                    Vector3 RimVec = Stage.Instance.rim.position.YZero() - markCharacter_vec;
                    float angle = RimVec.Yaw();

                    bool bFind = CharacterManager.Instance.IsInShootMarkRange(markCharacter_vec, this.character.transform.position, angle);
                    if (bFind)
                    {
                        bool check = CheckNewMarkTargetEnter(markCharacter);
                        if (check && !Singleton<GameManager>.Instance.m_bMyObserverMode)     // 변경된 마킹 대상에 대해서 데이터 갱신
                        {
                            SendMarkCheck(markCharacter.charID);
                        }
                    }
                }
            }
        }

        public bool GetTargetLeft(Vector3 pos, Vector3 direction, Vector3 target)
        {
            DebugUI.Line("GetTargetAngle Line", new Vector3(pos.x, 0.1f, pos.z), new Vector3(direction.x, 0.1f, direction.z));

            Vector2 vec1 = new Vector2(direction.x - pos.x, direction.z - pos.z);
            Vector2 vec2 = new Vector2(target.x - pos.x, target.z - pos.z);

            bool result = vec1.x * vec2.y - vec1.y * vec2.x > 0.0f;

            return result;
        }

        private float GetHandRadiousByStat(float stat)
        {
            return Mathf.Lerp(global.minhandRadious, global.maxhandRadious, stat / Define.MAX_PERCENT);
        }

        private float GetFieldShootPercent(Vector3 pos)
        {
            if (Stage.Instance.IsInsideThreePointLine(pos) == false)
            {
                return data.threepoint;
            }

            if (Stage.Instance.IsInsideNearZone(pos))
            {
                return data.near;
            }

            return data.middle;
        }

        /// <summary>
        /// load from server data
        /// </summary>
        /// <param name="character"></param>
        private bool Load(Character _character)
        {
            character = _character;

            var cInfo = FBLobby2Game.Instance.characters.Find(x => x.nickName == character.nickName);
            bool isDefaultTrainingInfo = false;
            if (cInfo == null)
            {
                cInfo = new FBLobby2Game.CharacterInfo();

                if ( true == GameModeHelper.isBasicTraining )
                    isDefaultTrainingInfo = true;
            }

            statuesEffect = character.GetComponent<CharacterStatuesEffect>();
            statuesEffect.Initialize(this, cInfo);

            this._level = cInfo.level != 0 ? cInfo.level : 1U;

            if( character.charInfo.stat != null )
            {
                var info = character.charInfo.stat;
                cInfo.stat = new FBLobby2Game.StatData(info.dunknLayup, info.near_, info.middle, info.threepoint, info.steal, info.block, info.rebound, info.power, info.dribble, info.pass, info.jump, info.run, info.feverGauge, info.feverRecovery);
            }
            else if( cInfo.stat == null )
                cInfo.stat = new FBLobby2Game.StatData();


            if ( true == GameModeHelper.isBasicTraining && isDefaultTrainingInfo )
            {
                cInfo.stat.dribble    = 32;
                cInfo.stat.run        = 38;
            }

            if (cInfo.stat != null)
            {
                Type type = typeof(FBLobby2Game.StatData);
                var fields = type.GetFields();
                for (int i = 0; i < fields.Length; ++i)
                {
                    try
                    {
                        string key = fields[i].Name.ToLower();
                        float val = ((float)fields[i].GetValue(cInfo.stat));

                        float val_csv = val;
                        if (GameModeHelper.singlePlay)
                        {
                            fields[i].SetValue(this._basedata, val_csv);
                        }
                        else
                        {
                            fields[i].SetValue(this._basedata, val);
                        }
                    }
                    catch (Exception e) 
                    {
                        FBLobby2Game.DumpException(e);
                        statLoaded = false;
                        return statLoaded;
                    }
                }
            }
            statLoaded = true;

            _dynamic_data = new Dynamic_StatData(_character);

            return statLoaded;
        }

        private bool Load(Character character, CharacterInfo characterInfo)
        {
            bool isBasicTraining = GameModeHelper.isBasicTraining;

            this.character = character;
            statuesEffect = character.GetComponent<CharacterStatuesEffect>();
            statuesEffect.Initialize(this, characterInfo);
            this._level = characterInfo.level != 0 ? characterInfo.level : 1U;

            if (GameModeHelper.isBasicTraining && isBasicTraining && characterInfo.stat != null)
            {
                characterInfo.stat.dribble = 32;
                characterInfo.stat.run = 38;
            }

            if (characterInfo.stat != null)
            {
                SetStat(characterInfo.stat);
            }
            statLoaded = true;

			if (_dynamic_data == null)
			{
				_dynamic_data = new Dynamic_StatData(character);
			}

            return statLoaded;
        }

        public float GetMovementSpeed()
        {
            float mList = runRow.run_defspeed + (runRow.min + data.run * runRow.growthPerOne) * runRow.run_speedGrowth;

            float result = mList;
            switch (character.state.behaviour)
            {
                case CharacterBehaviour.ID.Dribble:
                    result = mList * basic.dribblespeed;
                    break;
                case CharacterBehaviour.ID.Pass:
                    result = mList * basic.dribblespeed;
                    break;
                case CharacterBehaviour.ID.DirectPass:
                    result = mList * basic.dribblespeed;
                    break;
                case CharacterBehaviour.ID.AutoDefstance:
                    result = mList * 0.9f;
                    break;
                case CharacterBehaviour.ID.Defstance:
                    result = mList * basic.defencespeed;
                    break;
                case CharacterBehaviour.ID.Postup:
                    result = mList * basic.postup;
                    break;
                case CharacterBehaviour.ID.Boxout:
                case CharacterBehaviour.ID.PowerBoxout:
                    result = mList * basic.boxout;
                    break;
                case CharacterBehaviour.ID.Stepback:
                    result = 2f;
                    break;
            }
            return result;
        }

        public float GetCollisionCheck(Character other)
        {
            float result = 0f;

            switch(character.state.behaviour)
            {
                case CharacterBehaviour.ID.Drivein:
                    // 상대방이 수비스탠스 상태일 경우 
                    if(other.state.behaviour == CharacterBehaviour.ID.Defstance || other.state.behaviour == CharacterBehaviour.ID.AutoDefstance)
                    {
                        float drivinSpeed = (character.stat.data.dribble * character.stat.data.power) - (other.stat.data.dribble * other.stat.data.power);
                        if (drivinSpeed != 0) result = drivinSpeed / 100f;
                    }
                    // 상대방이 수비스탠스 상태가 아닐 경우
                    else
                    {
                        float drivinSpeed = (character.stat.data.dribble * character.stat.data.power) - (other.stat.data.dribble * other.stat.data.power);
                        if (drivinSpeed != 0) result = drivinSpeed / 100f;
                    }

                    if (result < 0) result = 0;
                    break;
                default: result = 0f;
                    break;
            }
            return statuesEffect.ModifiedByStatuesEffect(result);
        }

        public float GetPushRatioPower(IList<Character> others)
        {
            float result;
            float power = 0f;
            for (int i = 0; i < others.Count; ++i)
            {
                var other = others[i];
                if (other.team != character.team)
                {
                    power += other.stat.data.power;
                }
            }
            power = character.stat.data.power - power;

            if (power >= 40 && power <= 49)
            {
                result = 0.5f;
            }
            else if (power >= 30 && power <= 39)
            {
                result = 0.4f;
            }
            else if (power >= 20 && power <= 29)
            {
                result = 0.3f;
            }
            else if (power >= 10 && power <= 19)
            {
                result = 0.2f;
            }
            else if (power >= 1 && power <= 9)
            {
                result = 0.1f;
            }
            else
            {
                result = 0f;
            }
            return result;
        }

        //2013.07.03 보정된 넘어지는 확률 
        public bool GetFallbackPercent(Character other)
        {
            float Va1 = other.stat.data.power - character.stat.data.power;

            //2014.01.23 서버 넘어지는 확률에 대한 파워 하한값 설정
            float rate = Va1 >= 0 ? Va1 : 0;
            Va1 = rate;

            if (RandomEx.Percent(rate))
            {
                return true;
            }

            return false;
        }

        public float GetIgnoreIntercept(Ball ball)
        {
            float penaltyValue;
            if(ball.passSender != null)
            {
                penaltyValue = ball.passSender.stat.data.pass - character.stat.data.steal;
            }
            else
            {
                penaltyValue = 0f;
            }
            return penaltyValue;
        }

        //스크린에 맞고 넘어지는 캐릭터에 대한 스탯 
        [Obsolete("The data currently used in this method should be checked")]
        public float GetScreenFallDownPercent(Character mover, Character screener)
        {
            float Pow_P = mover.table.legacyStat.power;                  //무버의 파워
            float ScreenDown_P = mover.table.legacyStat.screenFalldown;  //무버의 스크린다운 최대 확률
            float Pow_PM = screener.table.legacyStat.power;              // 스크리너의 파워

            return Mathf.Max(0, (Pow_PM - Pow_P) * ScreenDown_P);
        }

        //스턴 자동발동 스탠스
        [Obsolete("The data currently used in this method should be checked")]
        public float GetStunDefStance(Character dribbler, Character defender)
        {
            float A1 = dribbler.table.legacyStat.power;   //공격자의 파워
            float B1 = dribbler.table.legacyStat.stunDefstance;  //공격자의 스턴디펜스스탠스의 최대 값
            float A3 = defender.table.legacyStat.power;   //수비자의 파워

            if (A1 <= 0)
                return 100f;

            return Mathf.Max(0, (A3 / A1) * B1);
        }

        //스턴 스탯
        public bool GetStunStat(Character dribbler, Character defender)
        {
            float A1 = dribbler.table.legacyStat.power;   //공격자의 파워
            float B1 = dribbler.table.legacyStat.stunDefstance;   //공격자의 스턴디펜스 스탠스 최대값
            float A3 = defender.table.legacyStat.power;   //수비자의 파워

            if (A1 <= 0)
                return true;

            if (A1 < A3)
                return true;

            return false;
        }

        /// <summary>
        /// AI 방해 패스가 성공할 경우에 100% 드라이브 인이 실패하도록 강제
        /// 닛패스일 경우 시도할 경우 100% 드라이브 인이 성공하도록 강제
        /// GameSettings에서 설정 가능한 AI 계산 확률
        /// </summary>
        /// <returns></returns>
        public bool GetAIRestrictionOrNicePassShootPercent(out float percent)
        {
            bool restriction = false;
            percent = 0f;

            if (this.character.isAI)
            {
                var users = Character.GetAllByTeam(this.character.team == 0 ? 1:0);
                if(users != null && users.Find(x=>x.isAI == false))
                {
                    int myScore = Singleton<GameManager>.Instance.state.scores[this.character.team];
                    int otherScore = Singleton<GameManager>.Instance.state.scores[this.character.team == 0 ? 1 : 0];
                    if (minScoreUserBeyondAI >= 0 && (otherScore - myScore) < minScoreUserBeyondAI)
                    {
                        restriction = true;
                    } 
                }
                else if (goalInAfterNicePass && (Ball.Instance.state.nicePass || this.character.state.shootmarked))
                {
                    percent = 100f;
                    restriction = true;
                }
                else if (aiGoalInProbability > 0)
                {
                    percent = aiGoalInProbability;
                    restriction = true;
                }

                percent = character.stat.statuesEffect.ModifiedByStatuesEffect(percent);
            }

            return restriction;
        }
        #endregion

        public void SetStat(StatData newStat)
        {
            basedata.dunknLayup = newStat.dunknLayup;
            basedata.near = newStat.near_;
            basedata.middle = newStat.middle;
            basedata.threepoint = newStat.threepoint;
            basedata.steal = newStat.steal;
            basedata.block = newStat.block;
            basedata.rebound = newStat.rebound;
            basedata.power = newStat.power;
            basedata.dribble = newStat.dribble;
            basedata.pass = newStat.pass;
            basedata.jump = newStat.jump;
            basedata.run = newStat.run;
            basedata.feverGauge = newStat.feverGauge;
            basedata.feverRecovery = newStat.feverRecovery;

        }

        public float GetModifiedPenetrationCoolTime(MentorBehaviour.ID mentorID)
        {
            float mentorValue = character.GetApplySpecificStat(mentorID, 0);
            float resultTime = Mathf.Max(0f, global.driveinCooltime + mentorValue);

            if (DebugUI.isOn)
            {
                DebugUI.Text("mentor_id ::", mentorID);
                DebugUI.Text("mentor_value ::", mentorValue);
                DebugUI.Text("global.driveinCooltime ::", global.driveinCooltime);
                DebugUI.Text("mentor_resultTime ::", resultTime);
            }

            return resultTime;
        }
    }
}
