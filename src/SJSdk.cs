/*
 * A singleton MonoBehaviour that starts a Facebook login through FaceBookSdk, runs store purchases
 * through the native InAppSdk class and opens an external web payment page. Awake fixes the
 * product table. StartPurchaseGoolglePlay asks the server for an order and then starts the native
 * payment. OnGameSdkCallback receives the result as JSON and routes it to OnPay, which caches the
 * order and sends the receipt for server verification through the recharge controller. The class
 * also holds small string helpers for MD5 hashing and percent-encoding.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;


/// <summary>
/// Links a recharge index to the SKU name sent to the native Pay call and to a separate product id.
/// </summary>
public class GooglePlayProduct
{
    public int index;
    public string SkuName;
    public string ProductID; 
    public GooglePlayProduct(int id,string sku,string product)
    {
        index = id;
        this.SkuName = sku;
        this.ProductID = product;
    }
}

public class SJSdk : MonoBehaviour
{
    /// <summary>
    /// Replaced by LoginFB on every login callback; it is null until then.
    /// </summary>
    public MilaNorAccount milaNorAccount = null;
    private static SJSdk _instance;
    public string randomAccountName = null;
    public string randomAccountPassword = null;

    public string FBId;

    public static bool isSendRegise = false;
    //FB官方粉丝页地址
    private string FbfansUrl = "https://www.facebook.com/ExampleFanPage/?fref=ts";

    public List<GooglePlayProduct> productList = new List<GooglePlayProduct>();

    /// <summary>
    /// Returns null until the first Awake has run.
    /// </summary>
    public static SJSdk GetInstance()
    {
        return _instance;
    }
    public MilaNorPlatformID curMilaNorPlatformID = MilaNorPlatformID.MilaNor;

    void Awake()
    {
        if (_instance != null)
        {
            // A later copy destroys itself and returns before touching productList, so the table
            // is built only once.
            Destroy(gameObject);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(gameObject);

        // Seven products with indices 0 to 6; StartPurchaseGoolglePlay looks them up by index, so
        // index 1, for example, sends SKU "360Gem".
        productList.Clear();
        GooglePlayProduct product1 = new GooglePlayProduct(0, "60Gem", "thunder_60"); 
        GooglePlayProduct product2 =  new GooglePlayProduct(1,"360Gem", "thunder_180");
        GooglePlayProduct product3 = new GooglePlayProduct(2, "600Gem", "thunder_300");
        GooglePlayProduct product4 = new GooglePlayProduct(3 ,"1180Gem", "thunder_590");
        GooglePlayProduct product5 = new GooglePlayProduct(4 ,"2980Gem","thunder_1490");
        GooglePlayProduct product6 = new GooglePlayProduct(5 ,"5980Gem", "thunder_2990");
        GooglePlayProduct product7 = new GooglePlayProduct(6 ,"MonthCard", "thunder_vip150");

        productList.Add(product1);
        productList.Add(product2);
        productList.Add(product3);
        productList.Add(product4);
        productList.Add(product5);
        productList.Add(product6);
        productList.Add(product7);
    }

    /// <summary>
    /// 初始化FB
    /// </summary>
    public void Init()
    {
        FaceBookSdk.initSDK();
    }

    #region OnInvoke

    /// <summary>
    /// 回调
    /// </summary>
    public void OnGameSdkCallback(string jsonstr)
    {

        JsonData jsonJsonData = JsonMapper.ToObject(jsonstr);

        string callbackType = (string)jsonJsonData["callbackType"];

        int code = (int)jsonJsonData["code"];
        // data is cast to string for every type, so each callback must carry a string payload;
        // code is used only by Pay.
        string data = (string)jsonJsonData["data"];

        switch (callbackType)
        {
            case "Login":
                // For Login, the payload is taken as the account name.
                LoginFB(data);
                break;
            case "Pay":
                OnPay(code, data);
                break;
            default:
                break;
        }

        // Ends the loading screen for every callback, including unknown types and failed payments.
        LoadingControl.GetInstance().EndLoading();
    }

    /// <summary>
    /// login回调
    /// </summary>
    public void LoginFB(string accountName)
    {
        // A fresh account object replaces the previous one, so nothing from an earlier login
        // carries over.
        milaNorAccount = new MilaNorAccount();
        milaNorAccount.accountName = accountName;
        milaNorAccount.platformID = MilaNorPlatformID.FB;
        AccountControl.GetInstance().IsLoginSdk = true;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 向服务器发包
    /// </summary>
    /// <param name="index"></param>
    /// <param name="order"></param>
    /// <param name="receipt"></param>
    /// <returns></returns>
    public IEnumerator SendPurchased(int index, string order, string receipt)
    {
        //解析回调的参数
        JsonData data = JsonMapper.ToObject(receipt);
        // receipt is the payment callback's JSON string; the purchase field inside it is a nested
        // JSON string that holds productId.
        string Purchase = (string)data["purchase"];
        string signature = (string)data["signature"];
        string orderId = (string)data["orderId"];
        string storeName = (string)data["store"];
        string price = (string)data["price"];
        //解析购买信息
        JsonData payData = JsonMapper.ToObject(Purchase);
        string id = (string)payData["productId"];
        // The amount comes from the recharge table through the controller's indexid, not from the
        // receipt's price.
        ChongZhiInfo info = RechargePool.GetChongZhiInfo(chongZhiController.indexid);

        WWWForm form = new WWWForm();
        // 把要购买的信息传给服务器端校验
        form.AddField("purchase", Purchase);
        form.AddField("signature", signature);
        form.AddField("orderId", orderId);
        form.AddField("store", storeName);
        form.AddField("real_money",info.money.ToString());
        ChongZhiController.PurchasePrice = info.money.ToString();


        // Verification runs as a separate coroutine, and this one ends right after starting it, so
        // a caller yielding on SendPurchased does not wait for the server.
        GameManager.GetInstance().StartCoroutine(chongZhiController.EndPurchased_New(form));
        yield break;
    }

    /// <summary>
    /// 交易回调
    /// </summary>
    /// <param name="code"></param>
    /// <param name="str"></param>
    public void OnPay(int code,string str)
    {
        Print("Onpay= " + str);
        // Only code 0 is acted on; other codes leave the order alone, and OnGameSdkCallback still
        // closes the loading screen.
        if (code == 0)
        {
            // The order is cached with the raw receipt before it is sent, so it is recorded even
            // if the send does not complete.
            OrderCache.GetInstance().AddOrderData(0, chongZhiController.orderId, str);
            GameManager.GetInstance().StartCoroutine(SendPurchased(0, chongZhiController.orderId, str));
        }
    }
    #endregion

    #region   other
    //
    // this code is used to change the consume state of purchase
    // if you dont consume one purchase, it will not be sent to you again.
    // for game developers, if you donnt need the user to purchase more than one package here,
    //just delete this method.
    //
    public static void Consume(string id)
    {
        callSdkApi("Consume", id);
    }

    //
    // query the inventory, if there are purchase infomations in the inventory that not be consumed,
    // we will reborn onPay(int code,String message id);, the code is 0 or 1.
    //
    public static void queryInventory()
    {
        callSdkApi("queryInventory");
    }

    public void GotoFans()
    {
        Application.OpenURL(FbfansUrl);
    }

    public void LoginFaceBook()
    {
        // Marks the singleton's platform as FB before the login call; LoginFB later sets the
        // account's platform the same way.
        GetInstance().curMilaNorPlatformID = MilaNorPlatformID.FB;
        FaceBookSdk.login();
    }
    #endregion

    public IEnumerator StartPurchaseGoolglePlay(int index,string goodId)
    {
        Print("StartPurchaseGoolglePlay");
        string productId = string.Empty;
        GooglePlayProduct product = null;
        // Scans the whole list without stopping, so if indices repeat, the last match wins.
        for (int i = 0; i < productList.Count; ++i)
        {
            if (productList[i].index == index)
            {
                productId = productList[i].ProductID;
                product = productList[i];
            }
        }

        // An index not found in productList ends the coroutine before any order is requested.
        if (string.IsNullOrEmpty(productId))
        {
            Print("Can't find this productId");
            yield break;
        }
        // Waits for the controller to fetch the order; the native payment starts only if that
        // request left a non-empty orderId.
        yield return GameManager.GetInstance().StartCoroutine(chongZhiController.GetPurchasedUrlAndOrder((byte)index, goodId));

        if (product != null && !string.IsNullOrEmpty(chongZhiController.orderId))
        {
            callSdkApi("Pay", product.SkuName, chongZhiController.orderId);
        }
    }


    private static void callSdkApi(string apiName, params object[] args)
    {
            // Always the InAppSdk class, the same one RussPaySdk uses.
            string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.InAppSdk";
            using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                jc.CallStatic(apiName, args);
            }
    }
    public IEnumerator ToMyCard()
    {
        // The query carries the player id, the current server id, the platform id and the device
        // id; the browser is opened directly, and the coroutine ends at once.
        string Url = Config.LoginServerURL + "mycard/comeonMycard?roleId=" + GameManager.GetInstance().GetPlayer().id.ToString()
                   + "&logicId=" + AccountControl.GetInstance().currentServerId.ToString()
                   + "&platform=" + GameManager.GetPlatformId().ToString()
                   + "&idfa=" + GameManager.GetDeviceID();
        Debug.Log(Url);
        Application.OpenURL(Url);
        yield break;
    }

    /// <summary>
    /// mycard服务器回调
    /// </summary>
    /// <param name="json"></param>
    /// <param name="url"></param>
    public void OnToMyCard(string json, string url)
    {
        // An empty reply ends loading and shows an error tip instead of being parsed.
        if (!string.IsNullOrEmpty(json))
        {
            Print(json);
            try
            {
                JsonData newInfo = JsonMapper.ToObject(json);
                string statusCode = (string)newInfo["StatusCode"];
                string message = (string)newInfo["Message"];
                // "0000" does nothing, "1001" to "1003" show the server's Message as a floating
                // tip, and other status codes are ignored.
                switch (statusCode)
                {
                    case "0000":
                        break;
                    case "1001":
                        TipManager.GetInstance().ShowFloatTip(message);
                        break;
                    case "1002":
                        TipManager.GetInstance().ShowFloatTip(message);
                        break;
                    case "1003":
                        TipManager.GetInstance().ShowFloatTip(message);
                        break;
                }
            }
            catch (System.Exception)
            {
                // Any exception in the try block, such as from non-JSON text, a missing key or a
                // non-string StatusCode, makes the client open url instead.
                Application.OpenURL(url);
            }
           
        }
        else
        {
            LoadingControl.GetInstance().EndLoading(EndLoadingType.End);
            Print("OnGoToPay Error!");
            TipManager.GetInstance().ShowTip(20054, null, null);
        }
    }

    public ChongZhiController chongZhiController
    {
        // Resolved from the current player on each access, as in the other payment classes.
        get { return (ChongZhiController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi); }
    }
  
    public static string StrToMD5(string str)
    {
        // ASCII encoding turns each non-ASCII character into '?', so such strings hash as if they
        // contained question marks.
        Byte[] buffer = System.Text.Encoding.ASCII.GetBytes(str);
        MD5 MD5CSP = new MD5CryptoServiceProvider();
        Byte[] buffer_MD5 = MD5CSP.ComputeHash(buffer);
        string ret = string.Empty;
        for (int i = 0; i < buffer_MD5.Length; i++)
        {
            // Each hash byte becomes two lowercase hex digits, 32 digits in all, and the whole
            // result is then uppercased; byte 0x0a, for example, ends up as "0A".
            ret += buffer_MD5[i].ToString("x2");
        }
        
        return ret.ToUpper();
    }


    public static string AesEncrypt(string str, string Key, string IV)
    {
        return str;
    }

    public static string UrlEncode(string str)
    {
        StringBuilder builder = new StringBuilder();
        // Every UTF-8 byte is escaped, letters included: "A" becomes "%41" and "é" becomes
        // "%c3%a9".
        byte[] bytes = Encoding.UTF8.GetBytes(str);
        for (int i = 0; i < bytes.Length; ++i)
        {
            builder.Append("%" + bytes[i].ToString("x2"));
        }
        return builder.ToString();
    }

    public void Print(string str)
    {
        UnityEngine.Debug.Log(str);
    }

 
}

/// <summary>
/// The login identity built by LoginFB; the password stays empty there, and the default platform is
/// MilaNor.
/// </summary>
public class MilaNorAccount
{
    public string accountName = string.Empty;
    public string password = string.Empty;
    public MilaNorPlatformID platformID = MilaNorPlatformID.MilaNor;
}
