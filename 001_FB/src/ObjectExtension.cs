using UnityEngine;

/// <summary>Object helpers: Instantiate for callers outside a MonoBehaviour (a missing original gives null), and the engine's null test (a destroyed object counts as null).</summary>
public static class ObjectExtension
{
    public static T Instantiate<T>(T original) where T : Object
    {
        return original == null ? null : Object.Instantiate<T>(original);
    }

    public static Object Instantiate(Object original)
    {
        return original == null ? null : Object.Instantiate(original);
    }

    public static bool IsNotNull(this Object obj)
    {
        return obj != null;
    }
}
