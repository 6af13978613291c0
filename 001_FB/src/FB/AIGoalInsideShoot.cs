/*
 * Plans an inside shot: it takes a position from the "ShotPosition"/"Inside" court map and creates
 * each registered subgoal type, replacing AIGoalMove with a move to that position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// Single AIGoalEvaluation Success or not (AIGoalEvaluation is... such as Dribble)

namespace FB {
  class AIGoalInsideShoot : FB.AIGoal {
    
    CourtMapInfo info;
    Vector3 targetPostion;

    public AIGoalInsideShoot() {
      goalName = "AIGoalInsideShoot";
    }
    
    protected override void MakeSubGoal() {
      info = AIDataWarehouse.Instance.GetCourtMapByShootInfo("ShotPosition", "Inside");
      targetPostion = info.GetSuitablePosition();

      List<Type> goalTypes = Singleton<AIManager>.Instance.GetAISubGoal(typeof(AIGoalInsideShoot));

      foreach (var t in goalTypes) {
        if (t.FullName == typeof(AIGoalMove).FullName) {
          this.AddSubGoal(new AIGoalMove(targetPostion));
          continue;
        }

        var subGoal = (AIGoal)Activator.CreateInstance(t);
        this.AddSubGoal(subGoal);
      }
    }

    /// <summary>
    /// Always INCOMPLETE, which turns off both early completion and the timed re-arbitration of the
    /// base class.
    /// </summary>
    public override AIGOALSTATE OnSubGoalEvaluation() {
      return AIGOALSTATE.INCOMPLETE;
    }
  }
}
