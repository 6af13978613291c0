namespace FB
{
    /// <summary>The path planner the AI states share (AIState.planner).</summary>
    public class PathPlanner
    {
    }
}
