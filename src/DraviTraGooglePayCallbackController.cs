/*
 * Receives JSON callback strings from the payment SDK through a lazily created singleton and
 * routes them by callbackType. A "Pay" result with code 0 parses the embedded purchase again. It
 * then posts purchase and signature to the server through ChongZhiController.SendDraviTraPurchased
 * on a GameManager coroutine, and finds the product's position in DraviTraPaySDK.googlePayID.
 * Other codes reset the recharge state and show a tip. Each pay result ends by refreshing the
 * current panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class DraviTraGooglePayCallbackController
{
    private static DraviTraGooglePayCallbackController instance;
    private static Dictionary<string, int> s_methodNameMap;

    public DraviTraGooglePayCallbackController()
    {
    }
    public static DraviTraGooglePayCallbackController GetInstance()
    {
        if (instance == null)
        {
            instance = new DraviTraGooglePayCallbackController();
        }
        return instance;
    }
    public void OnGameSdkCallback(string jsonstr)
    {
        log("OnGameSdkCallback message: jsonstr=" + jsonstr);
        // Expects an object with callbackType (string), code (int) and data; a callbackType other
        // than "Pay" or "InitSDK" is parsed and then ignored.
        JsonData json = JsonMapper.ToObject(jsonstr);
        string callbackType = (string)json["callbackType"];
        int code = (int)json["code"];
        JsonData data = json["data"];

        switch (callbackType)
        {
            case "Pay":
                OnPay(code, data);
                break;
            case "InitSDK":
                OnInitResult();
                break;
        }
    }
    void OnInitResult()
    {
        log("DraviTra GooglePay Init sucess");
    }
    /// <summary>
    /// Only code 0 counts as a purchase, any other fails, and every code ends with a panel refresh.
    /// "purchase" is itself a JSON string, so it is parsed again to read productId.
    /// </summary>
    public void OnPay(int code, JsonData data)
    {
        log(string.Format("OnPayResult: code={0}, msg={1}", code, data));
        
        if (code == 0)
        {
            string purchase = (string)data["purchase"];
            string signature = (string)data["signature"];
            string orderId = (string)data["orderId"];
            string store = (string)data["store"];
            JsonData jspurcharse = JsonMapper.ToObject(purchase);
            string m_productID = (string)jspurcharse["productId"];


            // Only purchase and signature go into the form; orderId and store are read but not
            // sent.
            WWWForm form = new WWWForm();
            form.AddField("purchase", purchase);
            form.AddField("signature", signature);
            GameManager.GetInstance().StartCoroutine(chongZhiController.SendDraviTraPurchased(form, m_productID));
            // The loop keeps the last matching position, and if productId matches nothing m_index
            // stays 0, so the first pool entry is looked up; e.g. "fleet.mg.715" gives 2.
            int m_index = 0;
            for (int i = 0; i < DraviTraPaySDK.googlePayID.Length; i++)
            {
                if (DraviTraPaySDK.googlePayID[i].Equals(m_productID))
                {
                    m_index = i;
                }
            }
            ChongZhiInfo chongzhiInfo = RechargePool.GetChongZhiInfo(m_index);
            Debug.Log("PayIndex/" + m_index + "Money/" + chongzhiInfo.money);
        }
        else
        {
            onFailed(code.ToString());
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    /// <summary>
    /// Clears GameManager.IsChongZhi so a new recharge can start, closes the loading indicator with
    /// 20 and shows tip 41025.
    /// </summary>
    void onFailed(string e)
    {
        Debug.Log("Purchase failed: ");
        GameManager.IsChongZhi = false;
        LoadingControl.GetInstance().EndLoading(20);
        TipManager.GetInstance().ShowTip(41025);
    }

    /// <summary>
    /// Fetched from the player's handler table on every access rather than cached, so a current
    /// player must exist when it is read.
    /// </summary>
    public ChongZhiController chongZhiController
    {
        get { return (ChongZhiController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi); }
    }

    private static void log(string msg)
    {
        Debug.Log(msg);
    }
}
