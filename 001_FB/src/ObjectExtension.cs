using UnityEngine;

/// <summary>Instantiate for callers outside a MonoBehaviour; a missing original gives null instead of an exception.</summary>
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
}
