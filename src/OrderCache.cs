using UnityEngine;

/// <summary>
/// Keeps paid orders in PlayerPrefs until the server has verified them; the role's last paid order
/// is sent again if it was not.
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
        PlayerPrefs.SetString("order_role_" + GameManager.GetInstance().GetPlayer().id, orderId);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Sends the role's paid order to be verified again while it is still kept.
    /// </summary>
    public void LoadOrderList(int roleId)
    {
        string orderId = PlayerPrefs.GetString("order_role_" + roleId, string.Empty);
        if (orderId == string.Empty || !PlayerPrefs.HasKey("order_" + orderId))
        {
            return;
        }
        string data = PlayerPrefs.GetString("order_" + orderId);
        int comma = data.IndexOf(',');
        ChongZhiController controller = (ChongZhiController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi);
        controller.orderId = orderId;
        GameManager.GetInstance().StartCoroutine(SJSdk.GetInstance().SendPurchased(int.Parse(data.Substring(0, comma)), orderId, data.Substring(comma + 1)));
    }
}
