using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Payment on the Windows Phone build through OpenXLive: the buyer picks AliPay or PayPal on the
/// recharge panel, and that provider's payment page opens for the order.
/// </summary>
public class OpenXLiveController
{
    private static OpenXLiveController instance;

    private string orderId = string.Empty;

    public static OpenXLiveController GetInstance()
    {
        if (instance == null)
        {
            instance = new OpenXLiveController();
        }
        return instance;
    }

    /// <summary>
    /// Offers the providers for the order on the recharge panel.
    /// </summary>
    public void ShowProvider(ChongZhiInfo info, string orderId)
    {
        this.orderId = orderId;
        ChongZhiPanel panel = PanelManager.GetInstance().GetPanel(Config.ChongZhiPanel) as ChongZhiPanel;
        panel.ShowProvider(new List<string> { "Alipay", "PayPal" });
    }

    public void ToAliPayProvider()
    {
        Pay("Alipay");
    }

    public void ToPayPalProvider()
    {
        Pay("PayPal");
    }

    private void Pay(string provider)
    {
        Application.OpenURL(Config.LoginServerURL + Config.OpenXLivePayInterface + "?provider=" + provider + "&orderId=" + orderId);
    }
}
