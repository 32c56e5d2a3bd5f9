using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameClientNet;

/// <summary>
/// Recharge: orders from the login server and the verification of paid ones.
/// </summary>
public class ChongZhiController : IHandler
{
    public static string PurchasePrice = string.Empty;

    public int indexid;

    public string orderId = string.Empty;

    public string DraviTraOrderid = string.Empty;

    /// <summary>
    /// The local recharge list NewChongZhiPanel shows: 1 ATM, 2 Telkomsel, 3 StarOne, 0 none.
    /// </summary>
    public int currPanel;

    /// <summary>
    /// Where the channel's payment server tells of a payment (ApplyPayIpAndPort).
    /// </summary>
    public string payUrl = string.Empty;

    private Player player;

    public HandlerType GetHandlerType()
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
    /// Buys the recharge item through the channel's store; the Google Play bridges ask for their own
    /// order, the others get it here first.
    /// </summary>
    public static void InitiatePurchase(int rechargeType, string goodsId)
    {
        GameManager.IsChongZhi = true;
        switch (AccountControl.Channel)
        {
            case ChannelType.Android_Sj:
            case ChannelType.Android_SjFB:
                GameManager.GetInstance().StartCoroutine(SJSdk.GetInstance().StartPurchaseGoolglePlay(rechargeType, goodsId));
                return;
            case ChannelType.Android_DraviTra:
            case ChannelType.Android_DraviTraFB:
                DraviTraPaySDK.StartPay(rechargeType, goodsId);
                return;
        }
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
        {
            RussPaySdk.StartPay(rechargeType, goodsId);
            return;
        }
        ChongZhiController controller = (ChongZhiController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi);
        GameManager.GetInstance().StartCoroutine(controller.Purchase(rechargeType, goodsId));
    }

    /// <summary>
    /// Pays the order through the channel's SDK: the amount in fen (Mzw in yuan, AnZhi as a price),
    /// the product's name and the order, which the channel's server hands back with the payment.
    /// </summary>
    private IEnumerator Purchase(int rechargeType, string goodsId)
    {
        yield return GameManager.GetInstance().StartCoroutine(GetPurchasedUrlAndOrder((byte)rechargeType, goodsId));
        if (string.IsNullOrEmpty(orderId))
        {
            GameManager.IsChongZhi = false;
            yield break;
        }
        ChongZhiInfo info = RechargePool.GetChongZhiInfo(rechargeType);
        int fen = Mathf.RoundToInt(info.money * 100);
        switch (AccountControl.Channel)
        {
            case ChannelType.Android_Huawei:
                HuaweiSdk.pay(fen, info.productName, orderId);
                break;
            case ChannelType.Android_Oppo:
                OppoGameSdk.pay(fen, info.productName, rechargeType.ToString(), payUrl, ApaySdk.APP_NAME, player.name, player.id.ToString(), orderId);
                break;
            case ChannelType.Android_360:
                P360GameSdk.pay(fen, info.productName, rechargeType.ToString(), payUrl, ApaySdk.APP_NAME, player.name, player.id.ToString(), orderId);
                break;
            case ChannelType.Android_AnZhi:
                AnZhiGameSDK.pay(info.money.ToString("0.00"), info.productName, orderId);
                break;
            case ChannelType.Android_Mzw:
                MzwSdk.pay(Mathf.RoundToInt(info.money), info.productName, orderId);
                break;
            case ChannelType.Android_IappPay:
                ApaySdk.pay(fen, info.productName, orderId);
                break;
            case ChannelType.WPFULL:
                OpenXLiveController.GetInstance().ShowProvider(info, orderId);
                break;
        }
    }

    /// <summary>
    /// Asks the game server for the player's diamonds and VIP (FundAction reads the answer).
    /// </summary>
    public void ApplyChongZhiData()
    {
        NetMsg.SendMsg(2701, null);
    }

    /// <summary>
    /// Asks the game server where the channel's payment server reports payments.
    /// </summary>
    public void ApplyPayIpAndPort()
    {
        NetMsg.SendMsg(2703, null);
    }

    public void OnApplyPayIpAndPort(string ip, ushort port)
    {
        payUrl = "http://" + ip + ":" + port + "/";
    }

    /// <summary>
    /// The items of the channel's store, in ChongZhiInfo's order.
    /// </summary>
    public List<ChongZhiInfo> GetChongZhiInfoList()
    {
        return RechargePool.GetChongZhiInfoList(RechargePool.GetStorePlatform());
    }

    public List<ChongZhiInfo> GetATMList()
    {
        return RechargePool.GetChongZhiInfoList(RechargePlatform.ATM);
    }

    public List<ChongZhiInfo> GetTelkList()
    {
        return RechargePool.GetChongZhiInfoList(RechargePlatform.Telkomsel);
    }

    public List<ChongZhiInfo> GetStarList()
    {
        return RechargePool.GetChongZhiInfoList(RechargePlatform.StarOne);
    }

    /// <summary>
    /// The order for a DraviTra purchase, kept in DraviTraOrderid.
    /// </summary>
    public IEnumerator GetURLBack(byte index, string goodsId)
    {
        DraviTraOrderid = string.Empty;
        yield return GameManager.GetInstance().StartCoroutine(GetPurchasedUrlAndOrder(index, goodsId));
        DraviTraOrderid = orderId;
    }

    /// <summary>
    /// Verifies a DraviTra Google Play purchase of its order.
    /// </summary>
    public IEnumerator SendDraviTraPurchased(WWWForm form, string productId)
    {
        form.AddField("orderId", DraviTraOrderid);
        return EndPurchased_Russ(form, productId);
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
