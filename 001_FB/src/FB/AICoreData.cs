/*
 * Serializable AI tuning data: a per-evaluator table of probability, force flag and cool-down, a
 * few AIParameter distances and timings, and overall brainSpeed and difficulty. The Range
 * attributes only bound the inspector sliders. Values assigned in code or deserialized are not
 * clamped to them.
 */
using System;
using UnityEngine;

namespace FB{
[Serializable]
public class AICoreData
{
    /// <summary>
    /// The 33 values run from 0 to 32 without gaps, so a value cast to int is the index of its
    /// entry in aiEvaluatorDesc.
    /// </summary>
    [Serializable]
    public enum AIEvaluator
    {
        ThreePtsShoot = 0,
        TimeOutAttack,
        Layup,
        InsideDunk,
        InsideShot,
        MiddleShot,
        Pass,
        PostUp,
        ShootFake,
        Dodge,
        BreakThrough,
        Dribble,
        NoMark,
        Idle,
        PassRequest,
        Screen,
        ThreeLineMoving,
        CenterAreaPlay,
        Block,
        BoxOut,
        DefStance,
        HelpTeam,
        Steal,
        Mark,
        KeepArea,
        DefFaceUp,
        Rebound,
        BallClear,
        MoveForRebound,
        WayPointMove,
        Pickup,
        PreOccupyReboundPosition,
        Position,
    }

    [Serializable]
    public class AIParameter
    {
        [Range(1f, 3f)]
        public float nomarkShotRange = 1.0f;
        [Range(1f, 3f)]
        public float stuckCheckInterval = 1.0f;
        [Range(1f, 2f)]
        public float markDistance = 1.0f;
        [Range(0.1f, 1f)]
        public float minThinkingTime = 0.3f;
    }

    [Serializable]
    public class AIEvaluatorDesc
    {
        [HideInInspector]
        public string inspectorName;
        [HideInInspector]
        public AIEvaluator name;
        [Range(0f, 100f)]
        public float prob = 100f;
        public bool force = true;
        [Range(0f, 5f)]
        public float coolTime = 2f;


        /// <summary>
        /// Copies all five fields, including the hidden name and inspectorName.
        /// </summary>
        public void Clone(AIEvaluatorDesc other)
        {
            this.inspectorName = other.inspectorName;
            this.name = other.name;
            this.prob = other.prob;
            this.force = other.force;
            this.coolTime = other.coolTime;
        }
    }

    public AIEvaluatorDesc[] aiEvaluatorDesc;

    public AIParameter aiParameter = new AIParameter();

    [Header("Infos")]
    [Range(0.1f, 2f)]
    public float brainSpeed = 0.1f;

    [Range(0f, 100f)]
    public float diffculty = 50f;

    /// <summary>
    /// Gives this object new copies of other's evaluator entries, so later edits to either side
    /// don't affect the other. If other's table is null, this object's table is left unchanged.
    /// aiParameter is not copied.
    /// </summary>
    public void Clone(AICoreData other)
    {
        this.brainSpeed = other.brainSpeed;
        this.diffculty = other.diffculty;
        if(other.aiEvaluatorDesc != null)
        {
            this.aiEvaluatorDesc = new AIEvaluatorDesc[other.aiEvaluatorDesc.Length];
            for(int i = 0; i < other.aiEvaluatorDesc.Length; ++i)
            {
                this.aiEvaluatorDesc[i] = new AIEvaluatorDesc();
                this.aiEvaluatorDesc[i].Clone(other.aiEvaluatorDesc[i]);
            }
        }
    }
}
}
