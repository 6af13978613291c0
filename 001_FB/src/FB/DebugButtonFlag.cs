namespace FB
{
    /// <summary>One bit each in UIJoystick's debug flag, so values stay within 0 to 31.</summary>
    public enum DebugButtonFlag
    {
        Circle, Circle_Touch, Circle_Key, Circle_Force, Circle_Enable,
        Cross, Cross_Touch, Cross_Key, Cross_Force, Cross_Enable,
        Rectangle, Rectangle_Touch, Rectangle_Key, Rectangle_Force, Rectangle_Enable,
        Triangle, Triangle_Touch, Triangle_Key, Triangle_Force, Triangle_Enable,
        Fever, Fever_Touch, Fever_Enable,
        Joypad_A, Joypad_B, Joypad_X, Joypad_Y, Joypad_F,
        Popup,
    }
}
