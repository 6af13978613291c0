namespace FB
{
    /// <summary>The character's situation as the behaviour trees see it (exported for behaviac).</summary>
    public enum ECharacterState
    {
        E_None, E_Idle, E_Ball, E_BallClear, E_Offence, E_Offence_BallClear, E_Defence, E_Defence_BallClear,
        E_DefenceReady, E_LoseBall, E_LoseBall_Air, E_Rebound, E_Jumpball,
    }
}
