/*
 * Starts in-app purchases. StartPay runs StartPurchased, which waits for the recharge controller
 * to fetch an order id; Pay then maps the recharge index to a store item name and calls the native
 * InAppSdk class. Pay also records the index on the controller, so that RussPayCallMessage can
 * read the matching recharge entry when the result arrives. Consume and queryInventory are direct
 * native calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RussPaySdk
{
    /// <summary>
    /// Maps recharge index to item name; it is filled once, on the first Pay call.
    /// </summary>
    static Dictionary<int, string> payItems = new Dictionary<int, string>();

    private const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.InAppSdk";
    private static RussPaySdk instance;

    public static RussPaySdk GetInstance()
    {
        if (instance == null)
        {
            instance = new RussPaySdk();
        }

        return instance;
    }
    private static string GetOrderIdUrl = null;
    private static void callSdkApi(string apiName, params object[] args)
    {
        log("Unity3D " + apiName + " calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            jc.CallStatic(apiName, args);
        }
    }

    /// <summary>
    /// 初始化 SDK
    /// </summary>
    public static void Init()
    {
        callSdkApi("Init");
    }

    /// <summary>
    /// 支付
    /// </summary>
    public static void Pay(int index,string orderId)
    {
        // Only keys 0 to 5 and 10 to 19 are filled; any other index leaves item empty, so index 7,
        // for example, sends an empty item name together with the order id.
        if (payItems.Count == 0)
        {
            payItems.Add(0, "60Gem");
            payItems.Add(1, "360Gem");
            payItems.Add(2, "1020Gem");
            payItems.Add(3, "2040Gem");
            payItems.Add(4, "4200Gem");
            payItems.Add(5, "6000Gem");
            payItems.Add(10, "60package");
            payItems.Add(11, "300package");
            payItems.Add(12, "600package");
            payItems.Add(13, "900package");
            payItems.Add(14, "1200package");
            payItems.Add(15, "1800packagee");
            payItems.Add(16, "2400package");
            payItems.Add(17, "3000package");
            payItems.Add(18, "3600package");
            payItems.Add(19, "6000package");
        }
        string item = string.Empty;
        if (payItems.ContainsKey(index))
        {
            item = payItems[index];
        }
        // Stored as a byte, so only 0 to 255 keep their value; 260 would become 4.
        chongZhiController.indexid = (byte)index;

        callSdkApi("Pay", item, orderId);
    }

    /// <summary>
    /// 重置单个商品购买次数
    /// </summary>
    public static void Consume(string id)
    {
        callSdkApi("Consume", id);
    }

    /// <summary>
    /// 所有商品购买次数重置(检测所有商品次数并重置)
    /// </summary>
    public static void queryInventory()
    {
        callSdkApi("queryInventory");
    }


    private static void log(string str)
    {
        Debug.Log(str);
    }

    /// <summary>
    /// 点击购买
    /// </summary>
    /// <param name="index">整数ID</param>
    public static void StartPay(int index, string goodsId)
    {
        // The byte cast truncates the same way as in Pay; the coroutine is hosted on GameManager
        // because this class is not a MonoBehaviour.
        GameManager.GetInstance().StartCoroutine(StartPurchased((byte)index, goodsId));
    }


    public static IEnumerator StartPurchased(byte index, string goodsId)
    {
        yield return GameManager.GetInstance().StartCoroutine(chongZhiController.GetPurchasedUrlAndOrder(index, goodsId));

        // A null or empty order id from the server request stops here without calling the SDK.
        if (!string.IsNullOrEmpty(chongZhiController.orderId))
        {
            // Clears the previous price so that a GetPrice callback for this payment starts from
            // empty.
            RussPayCallMessage.PurchasePrice = string.Empty;
            Pay(index, chongZhiController.orderId);
        }
    }

    public static ChongZhiController chongZhiController
    {
        get { return (ChongZhiController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi); }
    }

}
