/*
 * Five direction values; None is 0, the default for unset fields.
 */
using UnityEngine;

public enum EnumDirection
{
    None,
    ToLeft,
    ToRight,
    ToTop,
    ToBottom
}
