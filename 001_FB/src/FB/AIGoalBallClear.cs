/*
 * Moves the character away from the rim: when its subgoals are done, InvokeAction sends it toward
 * a point from Get3PointArea, replacing the position passed in. The goal fails if a blocking
 * character is near that point or if the move input is zero. It completes once the rim distance
 * exceeds 7, and it stops the movement on leave.
 */
using UnityEngine;
using System;

// AIGoalBallClear here.
// Single AIGoalEvaluation Success or not (AIGoalEvaluation is... such as Dribble)
// It is not that will continue even failure

namespace FB {
  class AIGoalBallClear : AIGoal {
    
    Vector3 targetPosition;
    
    public AIGoalBallClear(Vector3 targetPosition) {
      goalName = "AIGoalBallClear";
      this.targetPosition = targetPosition;
    }

    public override void InvokeAction() {
      this.targetPosition = AIControlUtil.Get3PointArea();
      this.control.MoveTarget(targetPosition);
    }

    public override AIGOALSTATE OnGoalEvaluation() {
      // 敵がいた場合は終了
      if (AIControlUtil.GetCloseBlockCharacter(this.character, this.targetPosition)) {
        this.character.input.move = Vector3.zero;
        return AIGOALSTATE.FAIL;
      }

      if (this.character.input.move == Vector3.zero) {
        return AIGOALSTATE.FAIL;
      }
      
      if (AIControlUtil.GetRimCharacterDistance(this.character) > 7) {
        return AIGOALSTATE.COMPLETE;
      }
      
      return AIGOALSTATE.INCOMPLETE;
    }

    public override void OnLeaveGoal() {
      if (control) {
        control.Stop();
      }
    }
  }
}
