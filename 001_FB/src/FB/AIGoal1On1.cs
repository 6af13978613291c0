/*
 * Plans an inside attack: MakeSubGoal takes a position from the "ShotPosition"/"Inside" court map
 * and builds the subgoal types registered for this class, turning AIGoalMove into a move to that
 * position. While that move runs and a defender is in front, the plan becomes spin move, shoot
 * fake, then jump shot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// Single AIGoalEvaluation Success or not (AIGoalEvaluation is... such as Dribble)

namespace FB {
  class AIGoal1On1 : FB.AIGoal {
    
    CourtMapInfo info;
    Vector3 targetPostion;

    int level = 1;
    
    public AIGoal1On1() {
      goalName = "AIGoal1On1";
    }
    
    protected override void MakeSubGoal() {
      info = AIDataWarehouse.Instance.GetCourtMapByShootInfo("ShotPosition", "Inside");
      targetPostion = info.GetSuitablePosition();

      List<Type> goalTypes = Singleton<AIManager>.Instance.GetAISubGoal(typeof(AIGoal1On1));
      
      foreach (var t in goalTypes) {
        if (t.FullName == typeof(AIGoalMove).FullName) {
          this.AddSubGoal(new AIGoalMove(targetPostion));
          continue;
        }
        
        var subGoal = (AIGoal)Activator.CreateInstance(t);
        this.AddSubGoal(subGoal);
      }
    }
    
    public override AIGOALSTATE OnSubGoalEvaluation() {
      
      // 次の目的の指定	
      if (subGoals.Count > 0 && subGoals[0].goalName == "AIGoalMove") {
        
        // dribble selection
        if (AIControlUtil.CheckFrontDepender(character)) {
          ClearSubGoals();
          AddSubGoal(new AIGoalJumpShoot());
          AddSubGoal(new AIGoalShootFake());
          AddSubGoal(new AIGoalSpinmove());
          
          subGoals[0].OnEnter(character);
        }
        
      }
      
      // Always INCOMPLETE, so the base class's timed re-arbitration never runs for this goal.
      return AIGOALSTATE.INCOMPLETE;
    }
    
    public override AIGOALSTATE OnGoalEvaluation() {
      // level starts at 1 and this class never changes it, so this returns INCOMPLETE.
      if (level >= 4) {
        return AIGOALSTATE.COMPLETE;
      }
      
      return AIGOALSTATE.INCOMPLETE;
    }
  }
}
