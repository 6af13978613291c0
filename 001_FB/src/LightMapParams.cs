/*
 * A serializable struct pairing an int index with a Vector4, so Unity can serialize it.
 */
using UnityEngine;


[System.Serializable]
public struct LightMapParams
{
    public int index;
    public Vector4 param;
}
