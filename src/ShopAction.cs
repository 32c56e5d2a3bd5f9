using GameClientNet;

/// <summary>
/// Shop requests.
/// </summary>
public class ShopAction
{
    static ShopAction instance;

    public static ShopAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ShopAction();
        }
        return instance;
    }

    /// <summary>
    /// Asks to buy energy with diamonds.
    /// </summary>
    public void ApplyGemForEnergy()
    {
        NetMsg.SendMsg(1301, null);
    }
}
