/// <summary>
/// A building that produces a currency: output is how much it adds per hour.
/// </summary>
public class AbsMineConstruction : Construction
{
    public Currency.CURRENCY_TYPE currencyType;
    public int output;

    public int GetAddOutPut()
    {
        return output;
    }

    public string GetSpriteName()
    {
        return Currency.GetspriteName(currencyType);
    }
}
