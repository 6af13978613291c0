/// <summary>
/// Generic interface whose single member, SetData, accepts a value of type T.
/// </summary>
public interface Slot<T>
{
    void SetData(T t);
}
