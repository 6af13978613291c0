namespace FB
{
    /// <summary>The tutorial character's state as its behaviour tree sees it (exported for behaviac).</summary>
    public enum ETutorialCharState
    {
        EStay,
    }
}
