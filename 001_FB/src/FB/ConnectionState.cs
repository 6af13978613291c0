namespace FB
{
    /// <summary>Where the client is when it (re)connects; sent in LoginReq.</summary>
    public enum ConnectionState { None, Login, MatchStart, Loading, Playing }
}
