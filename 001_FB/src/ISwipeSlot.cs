/// <summary>
/// Interface with three init steps, an int current value, and a bool control flag.
/// </summary>
public interface ISwipeSlot
{
    void InitBefor();

    void InitSwipeControl();

    void InitAfter();

    int GetCurrentValue();

    void SetCurrentValue(int value);

    bool isControl();

    void SetIsControl(bool isShow);
}
