/*
 * A UI Text that also carries a real height and width; the properties only read and write the
 * protected fields, and nothing here computes them.
 */
using UnityEngine;
using UnityEngine.UI;

public class FBText : Text
{
    public float RealHeight
    {
        get
        {
            return realHeight;
        }
        set
        {
            realHeight = value;
        }
    }
    public float RealWidth
    {
        get
        {
            return realWidth;
        }
        set
        {
            realWidth = value;
        }
    }
    protected float realHeight;
    protected float realWidth;
}
