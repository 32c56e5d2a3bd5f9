/*
 * Handles in-app payment results from the native purchase SDK and hands successful purchases to
 * the recharge controller for server verification. OnGameSdkCallback parses the JSON envelope and
 * routes Pay, InitSDK and GetPrice, and other types are ignored. OnPay relies on
 * ChongZhiController.indexid having been set by RussPaySdk.Pay for the same purchase, because it
 * reads the recharge amount by that index. PurchasePrice is a static string shared with
 * RussPaySdk, whose StartPurchased clears it before calling Pay.
 */
using UnityEngine;

public class RussPayCallMessage
{
    private static RussPayCallMessage instance;

    public static string PurchasePrice;

    /// <summary>
    /// Created on the first call and reused afterwards.
    /// </summary>
    public static RussPayCallMessage GetInstance()
    {
        if (instance == null)
        {
            instance = new RussPayCallMessage();
        }

        return instance;
    }

    public void OnGameSdkCallback(string jsonstr)
    {
        log("OnGameSdkCallback message: jsonstr=" + jsonstr);
        JsonData jsonJsonData = JsonMapper.ToObject(jsonstr);

        string callbackType = (string)jsonJsonData["callbackType"];

        // code and data are read for every type, so a callback missing either key throws even when
        // its handler ignores them.
        int code = (int)jsonJsonData["code"];
        JsonData data = jsonJsonData["data"];

        switch (callbackType)
        {
            case "Pay":
                OnPay(code, data);
                break;
            case "InitSDK":
                OnInitResult();
                break;
            case "GetPrice":
                GetPrice(data);
                break;
        }
    }

    /// <summary>
    /// 初始化成功
    /// </summary>
    private void OnInitResult()
    {
        log("Init sucess");
    }

    /// <summary>
    /// Pay 回调接口
    /// </summary>
    /// <param name="code"></param>
    /// <param name="data"></param>
    public void OnPay(int code, JsonData data)
    {
        log(string.Format("OnPayResult: code={0}, msg={1}", code, data));
		
		// Only code 0 starts server verification; any other code is a failed payment.
		if(code == 0)
		{
			string purchase = (string)data["purchase"];
            string signature = (string)data["signature"];
            string orderId = (string)data["orderId"];
            string storeName = (string)data["store"];
            string price = (string)data["price"];

            // purchase 里边的productId是要购买的道具信息
            JsonData payData = JsonMapper.ToObject(purchase);
            // purchase is itself a JSON string; its productId names the bought item and is passed
            // on with the form.
            string id = (string)payData["productId"];

            // indexid was stored by RussPaySdk.Pay, so real_money reflects whichever recharge
            // index that call recorded last.
            ChongZhiInfo info = RechargePool.GetChongZhiInfo(chongZhiController.indexid);
            // 把要购买的信息传给服务器端校验
            WWWForm form = new WWWForm();
            form.AddField("purchase", purchase);
            form.AddField("signature", signature);
            form.AddField("orderId", orderId);
            form.AddField("store", storeName);
            form.AddField("real_money",info.money.ToString());
            // Overwrites any price stored by GetPrice with the configured recharge amount.
            PurchasePrice = info.money.ToString();
            // Verification runs as its own coroutine on GameManager, so the loading end and panel
            // refresh below happen without waiting for it.
            GameManager.GetInstance().StartCoroutine(chongZhiController.EndPurchased_Russ(form,id));
		}
		else
		{
			onFailed(code.ToString());
		}
        
		// Runs on both paths, after onFailed as well.
		LoadingControl.GetInstance().EndLoading();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    private void onFailed(string e)
    {
        UnityEngine.Debug.Log("Purchase failed: ");
        GameManager.IsChongZhi = false;
        LoadingControl.GetInstance().EndLoading(EndLoadingType.CustomContent);
        TipManager.GetInstance().ShowTip(41025, null, null);
    }

    /// <summary>
    /// 获取商品价格接口
    /// </summary>
    /// <param name="data"></param>
    public void GetPrice(JsonData data)
    {
        // data must hold a string price; the value stays in PurchasePrice until the next payment
        // clears or replaces it.
        PurchasePrice = (string)data["price"];
    }

    public ChongZhiController chongZhiController
    {
        // Looked up from the current player's handlers on every access; the cast throws if that
        // handler is not a ChongZhiController.
        get { return (ChongZhiController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi); }
    }

    private static void log(string msg)
    {
        Debug.Log(msg);
    }
}
