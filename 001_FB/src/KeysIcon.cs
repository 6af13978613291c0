/// <summary>
/// Holds the Direction enum: None, then eight directions clockwise from Up.
/// </summary>
public class KeysIcon
{
    /// <summary>
    /// 摇杆方向
    /// </summary>
    public enum Direction
    {
        None,
        Up,
        RightUp,
        Right,
        RightDown,
        Down,
        LeftDown,
        Left,
        LeftUp,
    }
}
