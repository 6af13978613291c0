/// <summary>
/// Pairs a payment type with an amount; the int constructor casts any number to PaymentType without
/// checking it.
/// </summary>
public class FEGameCurrency
{
    public PaymentType paymentType;
    public int value;

    public FEGameCurrency(PaymentType _type, int _value)
    {
        paymentType = _type;
        value = _value;
    }

    public FEGameCurrency(int _type, int _value) 
    {
        paymentType = (PaymentType)_type;
        value = _value;
    }
}
