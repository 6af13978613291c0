using UnityEngine;

/// <summary>Object helpers: Instantiate for callers outside a MonoBehaviour (a missing original gives null), the engine's null test (a destroyed object counts as null), and a transform's reset to its parent's origin.</summary>
public static class ObjectExtension
{
    public static T Instantiate<T>(this T original) where T : Object
    {
        return original == null ? null : Object.Instantiate<T>(original);
    }

    public static Object Instantiate(this Object original)
    {
        return original == null ? null : Object.Instantiate(original);
    }

    public static bool IsNotNull(this Object obj)
    {
        return obj != null;
    }

    /// <summary>Puts the transform on its parent's origin: no offset, no turn, unit scale.</summary>
    public static void Reset(this Transform transform)
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }
}
