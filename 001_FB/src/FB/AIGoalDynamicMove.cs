/*
 * Moves a character to a target point and draws a debug line when the action runs, removing the
 * line in Finally. If the point is occupied, no subgoal is built and the goal completes at once.
 * If a blocking character is in the way, a detour point from GetAlternativePoint is visited first
 * when one exists.
 */
using UnityEngine;

namespace FB {
  class AIGoalDynamicMove : AIGoal {
    Vector3 targetPostion;
    
    public AIGoalDynamicMove(Vector3 targetPostion) {
      goalName = "AIGoalDynamicMove";
      this.targetPostion = targetPostion;
    }
    
    public override void InvokeAction() {
      DebugUI.Line("dynamicmove" + character.charID, new Vector3(character.position.x, 0.2f, character.position.z), new Vector3(targetPostion.x, 0.2f, targetPostion.z));
    }
    
    public override void Finally() {
      DebugUI.RemoveLine("dynamicmove" + character.charID);
    }
    
    protected override void MakeSubGoal() {
      if (AIControlUtil.IsOccupied(character, targetPostion)) {
        return;
      }
      
      Character enemy = AIControlUtil.GetCloseBlockCharacter(character, targetPostion);
      
      if (enemy == null) {
        // 目標点に直接移動
        AddSubGoal(new AIGoalMove(targetPostion));
      } else {
        var altPoint = AIControlUtil.GetAlternativePoint(character, enemy.position);
        
        // A zero vector means there is no alternative; otherwise the detour is added last, so it
        // runs before the move to the target.
        if (altPoint != Vector3.zero) {
          AddSubGoal(new AIGoalMove(targetPostion));
          AddSubGoal(new AIGoalMove(altPoint));
        } else {
          AddSubGoal(new AIGoalMove(targetPostion));
        }
      }
    }
  }
}
