namespace FB
{
    /// <summary>One row of AIFever.csv: the fever skill an AI character uses.</summary>
    public struct AIFeverInfo
    {
        public int charID;
        public string feverName;
    }
}
