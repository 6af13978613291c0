/// <summary>
/// A callback type that takes one untyped object argument and returns nothing.
/// </summary>
public delegate void TimeoutCaller(object userdata);
