/*
 * Steal variant whose check reports whether the character is moving and the ball's predicted
 * position at the ball_in moment lies beyond the animation's reach.
 */
using UnityEngine;

namespace FB
{
    public class MoveSteal : Steal
    {
        #region Main
        public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.MoveSteal; } }
        #endregion

        public bool CheckMovingSteal(float currentTime)
        {
            //本人の動きで先方が外れているか
            var ev = AnimEvent(anim, "ball_in");
            var _tempReach = ev.ballPosition;
            var _temp = ball.PredictPosition(currentTime + ev.time); //stole animation duration Time
            // Reach is the z of the event's ball offset plus 0.2, measured on the ground plane.
            return character.input.isMoving && Vector3.Distance(_temp.YZero(), position.YZero()) > _tempReach.z + 0.2f;
        }
    }
}
