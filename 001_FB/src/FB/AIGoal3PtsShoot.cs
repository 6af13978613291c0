/*
 * Plans a three-point shot: it takes a suitable position from the "ShotPosition"/"3Points" court
 * map and creates each subgoal type registered for this class, replacing AIGoalMove with a move to
 * that position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// Single AIGoalEvaluation Success or not (AIGoalEvaluation is... such as Dribble)

namespace FB {
  class AIGoal3PtsShoot : FB.AIGoal {
    
    CourtMapInfo info;
    Vector3 targetPostion;
    
    public AIGoal3PtsShoot() {
      goalName = "AIGoal3PtsShoot";
    }
    
    protected override void MakeSubGoal() {
      info = AIDataWarehouse.Instance.GetCourtMapByShootInfo("ShotPosition", "3Points");
      targetPostion = info.GetSuitablePosition();

      List<Type> goalTypes = Singleton<AIManager>.Instance.GetAISubGoal(typeof(AIGoal3PtsShoot));
      
      // Types are prepended, so the last type in the list runs first.
      foreach (var t in goalTypes) {
        if (t.FullName == typeof(AIGoalMove).FullName) {
          this.AddSubGoal(new AIGoalMove(targetPostion));
          continue;
        }
        
        var subGoal = (AIGoal)Activator.CreateInstance(t);
        this.AddSubGoal(subGoal);
      }
    }
  }
}
