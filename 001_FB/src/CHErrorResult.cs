/// <summary>
/// Value struct bundling an integer error type with three string fields.
/// </summary>
public struct CHErrorResult
{
    public int err_type;

    public string reason;

    public string ok_load;

    public string cancel_load;
}
