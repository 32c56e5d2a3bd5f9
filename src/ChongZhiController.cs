using System.Collections;
using UnityEngine;

/// <summary>
/// Recharge: orders from the login server and the verification of paid ones.
/// </summary>
public class ChongZhiController : IHandler
{
    public static string PurchasePrice = string.Empty;

    public int indexid;

    public string orderId = string.Empty;

    private Player player;

    public HandlerType GetHanderType()
    {
        return HandlerType.ChongZhi;
    }

    public void Init(Player player)
    {
        this.player = player;
    }

    public bool IsEnd()
    {
        return true;
    }

    /// <summary>
    /// Asks the login server for an order for the recharge item; orderId stays empty on failure.
    /// </summary>
    public IEnumerator GetPurchasedUrlAndOrder(byte index, string goodsId)
    {
        indexid = index;
        orderId = string.Empty;
        WWWForm form = new WWWForm();
        form.AddField("roleId", player.id.ToString());
        form.AddField("logicId", AccountControl.GetInstance().currentServerId);
        form.AddField("index", index);
        form.AddField("goodsId", goodsId);
        form.AddField("channel", AccountControl.GetCustomChannel());
        WWW www = new WWW(Config.LoginServerURL + Config.PayOrderInterface, form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            TipManager.GetInstance().ShowTip(22);
            yield break;
        }
        orderId = www.text;
    }

    /// <summary>
    /// Sends a paid purchase to the login server to verify; the game server credits it.
    /// </summary>
    public IEnumerator EndPurchased_New(WWWForm form)
    {
        form.AddField("roleId", player.id.ToString());
        form.AddField("logicId", AccountControl.GetInstance().currentServerId);
        WWW www = new WWW(Config.LoginServerURL + Config.PayVerifyInterface, form);
        yield return www;
        LoadingControl.GetInstance().EndLoading();
        if (!string.IsNullOrEmpty(www.error) || www.text != "1")
        {
            TipManager.GetInstance().ShowTip(41025);
            yield break;
        }
        PlayerPrefs.DeleteKey("order_" + orderId);
    }

    /// <summary>
    /// Verifies a Google Play purchase like the others; the product bought goes with it.
    /// </summary>
    public IEnumerator EndPurchased_Russ(WWWForm form, string productId)
    {
        form.AddField("productId", productId);
        return EndPurchased_New(form);
    }

    /// <summary>
    /// Hands the Tencent login of this account to the login server, which takes the payments
    /// through it.
    /// </summary>
    public void ApplyTencentUserToken()
    {
        GameManager.GetInstance().StartCoroutine(SendTencentUserToken());
    }

    private IEnumerator SendTencentUserToken()
    {
        WWWForm form = new WWWForm();
        form.AddField("udid", AccountControl.udid.ToString());
        form.AddField("roleId", player.id.ToString());
        form.AddField("platform", TencentConfig.platform);
        WWW www = new WWW(Config.LoginServerURL + Config.TencentTokenInterface, form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Tencent token: " + www.error);
        }
    }
}
