/*
 * Supplies stat values that mentor skills can raise in single play, and counters that scale shot
 * probabilities by how many qualifying results were recorded. Dynamic_StatData reads each base
 * stat from its character and passes it through the character's specific-stat lookup, keyed by a
 * MentorBehaviour ID. ResultCounter follows one attempt at a time: SetActive arms it,
 * UpdateCondition can only turn the attempt's success flag off, and Count adds one to resultCount
 * if the flag survived and then disarms. Subclasses override ApplyPercent to change a probability
 * only while armed and after at least one counted result, and the dunk counter also consumes a
 * one-time first-dunk flag.
 */
namespace FB
{
    public class Dynamic_StatData
    {
        private Character character;

        //behavID 에 해당하는 스킬이 있으면 추가 값을 리턴
        float ApplySpecificStat(MentorBehaviour.ID behavID, float inValue = 0)
        {
            // Outside single play, or without a character, the input value is returned unchanged.
            if (this.character != null && GameModeHelper.singlePlay)
            {
                return this.character.GetApplySpecificStat(behavID, inValue);
            }
            return inValue;
        }

        /// <summary>
        /// This constructor leaves character null. The stat properties read this.character.stat
        /// before ApplySpecificStat's null check, so they need an instance built with a character.
        /// </summary>
        public Dynamic_StatData()
        {

        }

        public Dynamic_StatData(Character _character)
        {
            this.character = _character;
        }

        /// <summary>
        /// Each property pairs one basedata field with its MentorBehaviour ID and reads both afresh
        /// on every access, so changes to basedata show up at once.
        /// </summary>
        public float dunknLayup
        {
            get
            {
                return ApplySpecificStat(MentorBehaviour.ID.DunknLayupStat, this.character.stat.basedata.dunknLayup);
            }
        }

        public float near
        {
            get
            {
                return ApplySpecificStat(MentorBehaviour.ID.NearShotStat, this.character.stat.basedata.near);
            }
        }

        public float middle
        {
            get
            {
                return ApplySpecificStat(MentorBehaviour.ID.MiddleShotStat, this.character.stat.basedata.middle);
            }
        }

        public float threepoint
        {
            get
            {
                return ApplySpecificStat(MentorBehaviour.ID.ThreepointShotStat, this.character.stat.basedata.threepoint);
            }
        }

        public float steal
        {
            get
            {
                return ApplySpecificStat(MentorBehaviour.ID.StealStat, this.character.stat.basedata.steal);
            }
        }

        public float block
        {
            get
            {
                return ApplySpecificStat(MentorBehaviour.ID.BlockStat, this.character.stat.basedata.block);
            }
        }

        public float rebound
        {
            get
            {
                return ApplySpecificStat(MentorBehaviour.ID.ReboundStat, this.character.stat.basedata.rebound);
            }
        }

        public float power
        {
            get
            {
                return ApplySpecificStat(MentorBehaviour.ID.PowerStat, this.character.stat.basedata.power);
            }
        }

        public float dribble
        {
            get
            {
                return ApplySpecificStat(MentorBehaviour.ID.DribbleStat, this.character.stat.basedata.dribble);
            }
        }

        public float pass
        {
            get
            {
                return ApplySpecificStat(MentorBehaviour.ID.PassStat, this.character.stat.basedata.pass);
            }
        }

        public float jump
        {
            get
            {
                return ApplySpecificStat(MentorBehaviour.ID.JumpStat, this.character.stat.basedata.jump);
            }
        }

        public float run
        {
            get
            {
                return ApplySpecificStat(MentorBehaviour.ID.RunStat, this.character.stat.basedata.run);
            }
        }

        public float feverGauge
        {
            get
            {
                return ApplySpecificStat(MentorBehaviour.ID.FeverGaugeStat, this.character.stat.basedata.feverGauge);
            }
        }

        public float feverRecovery
        {
            get
            {
                return ApplySpecificStat(MentorBehaviour.ID.FeverRecoveryStat, this.character.stat.basedata.feverRecovery);
            }
        }
    }

    /// <summary>
    /// resultCount accumulates across attempts and only Reset clears it; bActivated and
    /// bConditionSuccess describe the attempt in progress.
    /// </summary>
    public class ResultCounter
    {
        public bool bActivated;

        protected int resultCount;
        protected bool bConditionSuccess;

        public ResultCounter() { }

        /// <summary>
        /// The base counter leaves the probability unchanged.
        /// </summary>
        public virtual float ApplyPercent(CharacterStatistic stat, float inPercent, bool bIgnorePercentLog = true)
        {
            return inPercent;
        }

        /// <summary>
        /// Arming also marks the attempt successful until a condition fails. SetActive(false)
        /// clears both flags but keeps resultCount.
        /// </summary>
        public void SetActive(bool active)
        {
            this.bActivated = active;
            //우선 조건성공으로 초기화
            this.bConditionSuccess = active;
        }

        /// <summary>
        /// Example: after SetActive(true), the calls UpdateCondition(true), (false), (true) leave
        /// the flag false, so Count adds nothing. Calls made while unarmed are ignored.
        /// </summary>
        public void UpdateCondition(bool addi_condition)
        {
            if(false == this.bActivated)
                return;
            //조건이 실패 하는 경우가 있으면 실패를 유지, 이후에 추가 조건이 true가 되어도 실패 유지
            this.bConditionSuccess &= addi_condition;

        }

        /// <summary>
        /// Without force, an unarmed counter keeps its resultCount; with force it is cleared in any
        /// state.
        /// </summary>
        public void Reset(bool force = false)
        {
            if (false == force && false == this.bActivated)
                return;
            this.resultCount = 0;
            this.bConditionSuccess = false;
            this.bActivated = false;
        }

        /// <summary>
        /// When armed, this increments on success and then disarms, so ApplyPercent stops scaling
        /// until the next SetActive(true). When unarmed, it has no effect.
        /// </summary>
        public void Count()
        {
            if(false == this.bActivated)
                return;
            if (this.bConditionSuccess)
            {
                this.resultCount += 1;
            }
            this.bConditionSuccess = false;
            this.bActivated = false;
        }
    }

    public class DunkResultCounter : ResultCounter
    {
        public DunkResultCounter() { }

        public override float ApplyPercent(CharacterStatistic stat, float inPercent, bool bIgnorePercentLog = true)
        {
            CharacterStatistic.IgnorePercentLog ignorer = new CharacterStatistic.IgnorePercentLog(bIgnorePercentLog);

            // The analyzer's first-dunk flag takes priority: it is cleared here and 1.0 is
            // returned whether or not this counter is armed. After that, an armed counter with at
            // least one counted result also returns 1.0.
            if (Singleton<GameManager>.Instance.analyzer.isfirstDunk)
            {
                Singleton<GameManager>.Instance.analyzer.isfirstDunk = false;
                return 1.0f;
            }

            float result = inPercent;
            if (this.bActivated)
            {
                if (this.resultCount > 0)
                {
                    return 1.0f;
                }
            }
            return result;
        }
    }

    public class LayupResultCounter : ResultCounter
    {
        public LayupResultCounter() { }

        public override float ApplyPercent(CharacterStatistic stat, float inPercent, bool bIgnorePercentLog = true)
        {
            CharacterStatistic.IgnorePercentLog ignorer = new CharacterStatistic.IgnorePercentLog(bIgnorePercentLog);

            float result = inPercent;
            if (this.bActivated)
            {
                if (this.resultCount > 0)
                {
                    // Example: inPercent 0.5 with resultCount 2 gives 0.5 × 1.4 = 0.7. Nothing
                    // caps the product.
                    result = inPercent * (1 + this.resultCount * 0.2f);
                }
            }
            return result;
        }
    }
    public class NomarkShotResultCounter : ResultCounter
    {
        public NomarkShotResultCounter() { }

        /// <summary>
        /// Applies the same 20 percent per counted result as the layup counter.
        /// </summary>
        public override float ApplyPercent(CharacterStatistic stat, float inPercent, bool bIgnorePercentLog = true)
        {
            CharacterStatistic.IgnorePercentLog ignorer = new CharacterStatistic.IgnorePercentLog(bIgnorePercentLog);

            float result = inPercent;
            if (this.bActivated)
            {
                if (this.resultCount > 0)
                {
                    result = inPercent * (1 + this.resultCount * 0.2f);
                }
            }
            return result;
        }
    }
    public class MarkedShotResultCounter : ResultCounter
    {
        public MarkedShotResultCounter() { }

        public override float ApplyPercent(CharacterStatistic stat, float inPercent, bool bIgnorePercentLog = true)
        {
            CharacterStatistic.IgnorePercentLog ignorer = new CharacterStatistic.IgnorePercentLog(bIgnorePercentLog);

            float result = inPercent;
            if (this.bActivated)
            {
                if (this.resultCount > 0)
                {
                    // Example: resultCount 3 gives a factor of 0.7. When the factor is not
                    // positive, for example resultCount 12 giving -0.2, inPercent is returned
                    // unscaled rather than zeroed.
                    float result2 = 1 - this.resultCount * 0.1f;
                    if(result2 > 0)
                    {
                        result = inPercent * result2;
                    }     
                }
            }
            return result;
        }
    }
    public class ThreepointShotResultCounter : ResultCounter
    {
        //3점 슛으로 소모되는 수치에 대해 처리
        public ThreepointShotResultCounter() { }

        public override float ApplyPercent(CharacterStatistic stat, float inPercent, bool bIgnorePercentLog = true)
        {
            CharacterStatistic.IgnorePercentLog ignorer = new CharacterStatistic.IgnorePercentLog(bIgnorePercentLog);

            float result = inPercent;
            if (this.bActivated)
            {
                if (this.resultCount > 0)
                {
                    //마킹 된 3점 슛 계산이 끝난 후, 실제 "3점 슛 성공 할 경우" 이 함수가 호출
                    //그 시점에는 rematkedGauge 가 먼저 1 감소 해 있음. 이 카운트는 이를 제외 하는 카운팅.
                    //예) 2번 성공 한 상태 마지막 3점슛, (-2*0.1)이 적용되어야 한다.
                    float result3 = 1 - (this.resultCount - 1) * 0.1f;
                    // With one counted result the factor is 1 and nothing changes, and four
                    // counted results give 0.7. A factor that is not positive leaves inPercent
                    // unscaled.
                    if(result3 > 0)
                    {
                        result = inPercent * result3;
                    }
                }
            }
            return result;
        }
    }
}
