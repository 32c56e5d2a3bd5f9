/*
 * Exposes a Java SDK class on Android through static wrappers, each creating and disposing an
 * AndroidJavaClass per call. initSDK takes the debug flag, app id and key as arguments.
 * IsInitFinish is set by the init callback handler. Getters return strings synchronously; the
 * other calls return nothing.
 */
using System.Xml.Serialization;
using UnityEngine;

public class BDGameSdk : MonoBehaviour
{
	private const string SDK_JAVA_CLASS = "cn.baidu.gamesdk.unity3d.BDGameSdk";
	public static bool IsInitFinish = false;

	//初始化百度SDK接口
	public static void initSDK (bool debugMode, int AppId, string Appkey)
	{
		MonoBehaviour.print ("call initSDK....");
		callSdkApi ("initSDK", debugMode, AppId, Appkey);
	}

	
	private static void callSdkApi(string apiName, params object[] args)
	{
		log("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic(apiName, args);
		}
	}


	/**
	 * 调用唤起登陆界面接口
	 */
	public static void login ()
	{
		callSdkApi ("login");
	}

	/**
	 * 调用账号注销接口
	 */
	public static void exitSDK ()
	{
		callSdkApi ("exitSDK");
	}

	/**
	 * 游戏拉起充值界面接口
	 */
	public static void pay (bool allowContinuousPay, string productName, long TotalPriceCent, int ratio, string extInfo)
	{
		// TotalPriceCent is a long, so the Java parameter must be a long for the signature to
		// match; ratio and extInfo follow in that order.
		callSdkApi ("pay", allowContinuousPay, productName, TotalPriceCent, ratio, extInfo);
	}	


	/**
	 * 获取sid
	 */
	public static string getSid ()
	{
		log ("Unity3D getSid calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass (SDK_JAVA_CLASS)) {
			// Reads the Java method getLoginUid, so the sid returned here is the login uid.
			return jc.CallStatic<string>("getLoginUid");
		}
	}

	/**
	 * 获取AccessToken
	 */
	public static string getAccessToken ()
	{
		log ("Unity3D getAccessToken calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass (SDK_JAVA_CLASS)) {
			// Likewise reads the Java method getLoginAccessToken.
			return jc.CallStatic<string>("getLoginAccessToken");
		}
	}
	/**
	 * 显示悬浮窗接口
	 */
	public static void showFloatView ()
	{
		log ("Unity3D showFloatView calling...");
		// Logs once here and again inside callSdkApi.
		callSdkApi ("showFloatView");
	}

	/**
	 * 关闭悬浮窗接口
	 */
	public static void closeFloatView ()
	{
		log ("Unity3D closeFloatView calling...");
		callSdkApi ("closeFloatView");
	}
	
	/**
	 * 调用获得公告信息接口
	 */
	public static void getAnnouncementInfo ()
	{
		log ("Unity3d getAnnouncementInfo calling...");
		callSdkApi ("getAnnouncementInfo");
	}

	private static void log (string msg)
	{
		print (msg);
	}
	public static void ShowToast (int code)
	{
		log ("Unity3D showToast calling...");
		// The toast goes to Unity's current activity, not to the SDK class.
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				jo.Call ("showToast", code);
			}
		}
	}

}
