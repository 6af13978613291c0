/*
 * Two classes hold only string constants naming animation events, one set for characters and one
 * for the ball, so code that compares event names can share one spelling. Neither class has
 * instance members or behaviour of its own.
 */
using UnityEngine;

public class CharAnimEvents : MonoBehaviour
{
    /// <summary>
    /// Only the string values are ever compared, and several differ from their field names in case
    /// or form (startle is "startled", secondblock is "second_block"), so match the value, not the
    /// field name.
    /// </summary>
    public const string ballIn = "ball_in";
    public const string ballOut = "ball_out";
    public const string cancel = "cancel";
    public const string rimOut = "rim_out";
    public const string blockJudgeTiming = "block_judge_timing";
    public const string ankleBreakEnabled = "ankleBreakEnabled";
    public const string ankleBreakDisabled = "ankleBreakDisabled";
   
    public const string freezeEnabled = "freezeEnabled";
    public const string freezeDisabled = "freezeDisabled";
    
    public const string startle = "startled";
    
    public const string secondblock = "second_block";

    public const string jump = "jump";

    public const string penetration = "penetration";

    public const string skillName = "skillName";
    public const string NO_MARK_EFFECT = "nomark_effect";


     public const string ready = "ready";
}

public class BallAnimEvents : MonoBehaviour
{
    /// <summary>
    /// Ball event values use a mixed-case style ("RimCollision", "GoalIn"), except chipOut, which
    /// is all lower case ("chipout").
    /// </summary>
    public const string rimCollision = "RimCollision";
    public const string backboardCollision = "BackboardCollision";
	public const string groundCollision = "GroundCollision";
	public const string goalIn = "GoalIn";
	public const string looseball = "Looseball";
    public const string rebound = "Rebound";
    public const string chipOut = "chipout";
    public const string alleyoop = "Alleyoop";

    public const string disappearStart = "DisappearStart";
    public const string disappearEnd = "DisappearEnd";
}
