using UnityEngine;

namespace FB
{
    /// <summary>Marks an int field as a layer mask, shown as a layer list in the inspector ([Mask]).</summary>
    public class MaskAttribute : PropertyAttribute
    {
    }
}
