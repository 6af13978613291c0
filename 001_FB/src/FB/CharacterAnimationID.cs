namespace FB
{
    /// <summary>Clip names of the character's animation controller.</summary>
    public static class CharacterAnimationID
    {
        public const string STEAL = "steal";
        public const string STEAL_FORWARD = "steal_forward";
        public const string RECEIVE_OVERHEAD = "receive_overhead";
        public const string STEP_BACK = "step_back";
    }
}
