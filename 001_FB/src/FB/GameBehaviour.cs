using UnityEngine;
using System.Collections;

namespace FB
{
    /// <summary>
    /// Base of the match phases. GameManager holds one of each under it, keeps them disabled and
    /// enables the one GameState.behaviour names, running its OnEnableCoroutine. GetBehaviour&lt;T&gt;
    /// maps a class name to an ID, so each phase class is named after its ID (MatchResult excepted).
    /// </summary>
    public abstract class GameBehaviour : MonoBehaviour
    {
        /// <summary>None and its aliases are the state before any phase.</summary>
        public enum ID
        {
            None = 0, NONE = 0, Null = 0, Invalid = 0, Title = 0,
            MatchWaiting = 1,
            Opening = 2,
            Jumpball = 3,
            AttackReady = 4,
            BallClear = 5,
            Playing = 6,
            GoalIn = 7,
            ShotclockViolation = 8,
            ExtraTimeAttack = 9,
            MatchResult = 10,
        }

        public abstract ID gameBehavID { get; }

        public virtual IEnumerator Initialize()
        {
            yield break;
        }

        public virtual IEnumerator OnEnableCoroutine()
        {
            yield break;
        }
    }
}
