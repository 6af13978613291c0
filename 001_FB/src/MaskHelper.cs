using UnityEngine;

/// <summary>
/// Holds a colour and a mask flag for other components to read and set.
/// </summary>
public class MaskHelper : MonoBehaviour
{
    public Color OriginColor;
    public bool HasMask = false;
}
