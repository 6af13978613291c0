/// <summary>
/// 可与 string 互相隐式转换的文本
/// </summary>
public class StringJoiner
{
    readonly string value;

    public StringJoiner(string _value)
    {
        value = _value;
    }

    /// <summary>
    /// Wraps even a null string, giving a non-null StringJoiner that holds null.
    /// </summary>
    public static implicit operator StringJoiner(string s)
    {
        return new StringJoiner(s);
    }

    public static implicit operator string(StringJoiner j)
    {
        // A null StringJoiner converts to a null string.
        return j == null ? null : j.value;
    }

    public override string ToString()
    {
        return value;
    }
}
