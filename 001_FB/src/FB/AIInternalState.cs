/*
 * Fifteen AI states; values follow declaration order, so Idle is 0 and Training is 14.
 */
namespace FB
{
    public enum AIInternalState
    {
        Idle, Ball, Offence, Offence_BallClear, BallClear, Defence, Defence_BallClear, DefenceReady, AttackReady,
        LoseBall, LoseBall_Air, Rebound, Jumpball, MatchResult, Training,
    }
}
