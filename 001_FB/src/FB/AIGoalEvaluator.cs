/*
 * The abstract base for AI goal evaluators. Each evaluator is tied to one AIEvaluator category and
 * takes its tuning data from the owning goal when it is constructed. It scores a character through
 * CalculateDesirability, which callers reach via the overridable GetDesirability.
 */
using UnityEngine;

namespace FB
{
    public abstract class AIGoalEvaluator
    {
        public AIGoal ancestorGoal;
        public AICoreData.AIEvaluator evaluatorCategory;
        public bool defaultEvaluation = true;

        public int tryCount;
        public float lastEvaluationTime;

        public AICoreData aiCoreData;

        public enum GoalEvaluatorCategory
        {
            SHOT = 0,
            INSIDE_SHOT = 1,
            MIDDLE_SHOT = 2,
            THREEPOINT_SHOT = 3,
            DUNK_SHOT = 4,
            LAYUP = 5,
            ONE_ON_ONE = 6,
            PASS = 7,
            BREAKTHROUGH = 8,
            REBOUND = 9,
            STEAL = 10,
            BLOCK = 11,
            INTERCEPT = 12,
            BOXOUT = 13,
            DEFENCE = 14,
            PICKUP = 15,
            IDLE = 16,
            MOVE = 17,
            SCREEN = 18,
            DEFFACEUP = 19,
            DECISION = 20,
            NONE = 100,
        }

        public abstract bool AddGoal();

        abstract protected double CalculateDesirability(Character character);

        public AIGoalEvaluator(AIGoal ancestorGoal, AICoreData.AIEvaluator evaluatorCategory)
        {
            this.evaluatorCategory = evaluatorCategory;
            this.ancestorGoal = ancestorGoal;
            tryCount = 0;
            // ancestorGoal must not be null. The AICoreData reference is captured once and not
            // refreshed.
            aiCoreData = ancestorGoal.GetAICoreData();
        }

        public virtual void InitParameter()
        {
            tryCount = 0;
        }

        public virtual double GetDesirability(Character character)
        {
            return CalculateDesirability(character);
        }

        /// <summary>
        /// True while fewer than coolTime real seconds have passed since lastEvaluationTime, which
        /// starts at 0 and is not updated in this class. Example: coolTime 2, last 10.0, now 11.5
        /// gives 1.5 &lt; 2, so true. The category must index an existing entry in aiEvaluatorDesc.
        /// </summary>
        public bool IsCoolTime()
        {
            //如果上次时间小于规定范围
            if (Time.realtimeSinceStartup - lastEvaluationTime < aiCoreData.aiEvaluatorDesc[(int)evaluatorCategory].coolTime)
            {
                return true;
            }
            return false;
        }
    }
}
