namespace FB
{
    /// <summary>One row of characteranimationclips.csv: the clip's id and its name.</summary>
    public class AnimationData
    {
        public uint m_uClipID;
        public string m_StrClipName = string.Empty;
    }
}
