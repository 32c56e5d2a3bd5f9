using UnityEngine;

/// <summary>
/// Keeps paid orders in PlayerPrefs until the server has verified them.
/// </summary>
public class OrderCache
{
    private static OrderCache instance;

    public static OrderCache GetInstance()
    {
        if (instance == null)
        {
            instance = new OrderCache();
        }
        return instance;
    }

    public void AddOrderData(int index, string orderId, string receipt)
    {
        PlayerPrefs.SetString("order_" + orderId, index + "," + receipt);
        PlayerPrefs.Save();
    }
}
