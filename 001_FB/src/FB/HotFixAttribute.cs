using System;

namespace FB
{
    /// <summary>Marks a type whose methods Lua hotfix scripts may replace ([HotFix]).</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class HotFixAttribute : Attribute
    {
    }
}
