using UnityEngine;
using System;

// Single AIGoalEvaluation Success or not (AIGoalEvaluation is... such as Dribble)
// It is not that will continue even failure

namespace FB {
  class AIGoalBreakThrough : AIGoal {
    bool left;
    
    public AIGoalBreakThrough(bool left) {
      goalName = "AIGoalBreakThrough";
      this.left = left;
    }
    
    /**
     * @brief Goal構造の作成
     * */        
    protected override void MakeSubGoal() {
      float delay = UnityEngine.Random.Range(0.1f, 0.5f);
      // Pushed in reverse: the face-up, with a random delay of 0.1 to 0.5, runs first, then the
      // drive.
      AddSubGoal(new AIGoalDrivein(left));
      AddSubGoal(new AIGoalFaceup(delay));
    }
    
    public override void OnLeaveGoal() {
      if (character) {
        AIBehaviourControl control = character.GetComponent<AIBehaviourControl>();
        // Cancels input so the drive does not carry on after the goal ends.
        control.CancelInput();
      }
    }
  }
}
