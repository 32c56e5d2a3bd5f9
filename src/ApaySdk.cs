/*
 * Holds app constants and starts a payment by calling the static order method of a Java payment
 * class.
 */
using UnityEngine;

public class ApaySdk : MonoBehaviour
{
	public const string APP_NAME = "雷霆舰队";
	public const string APP_ID = "YOUR_APP_ID";
	public const int WARES_ID_1 = 1;//商品类型
	public const string APPV_KEY = "YOUR_APP_PRIVATE_KEY";//厂商应用私钥
	public const string PLATP_KEY = "MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQCMQvpq0jDEm5DPlufYv/2gOSRyMG+196nioa0bM4dhjg3HdgIVDyh1iHo2t7WqCzHloLoYeyAVQeB7tGn+kczn+usnt+8dS63e1URlqdB3oDv2aGrwtyFlvZgomI3Znbkqi34pRC33AjWdjSbXBfljiF/VveoUdfjt0MsDZ6gmCwIDAQAB";//平台公钥
	
	private const string SDK_JAVA_CLASS 	= "com.iapppay.ipaysdk.IappPaySdk";

	
	/// <summary>
	/// Per the trailing comment, money is in cents and is followed by the payment name and the
	/// order number, in that order for the Java call.
	/// </summary>
	public static void pay(int money, string info, string transid)
	{
		log ("Unity3D pay calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass (SDK_JAVA_CLASS)) {
			jc.CallStatic ("order", money, info,transid);//金额 单位分，支付名称 、订单号
		}
	}

    private static void log(string msg) {
        MonoBehaviour.print(msg);
    }
}
