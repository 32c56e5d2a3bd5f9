/*
 * Wraps a Java SDK class for Android in static methods that either make a void call or read a
 * string back. Each method creates and disposes an AndroidJavaClass per call. Payment and level-up
 * details are serialized into one JSON string with JsonData before the call. Most methods share
 * callSdkApi, which logs the method name before invoking it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class AnZhiGameSDK : MonoBehaviour
{
	private const string SDK_JAVA_CLASS = "com.briredor.ltjd.anzhi.AnZhiSDK";

	
	/// <summary>
	/// Args travel as a params array, so each C# value must match the Java parameter type in order.
	/// </summary>
	private static void callSdkApi(string apiName, params object[] args)
	{
		log("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
            jc.CallStatic(apiName, args);
        }
	}
	
	private static void log(string msg) {
        print(msg);
    }
	/**
	 * 初始化sdk
	 */
	public static void initSDK ()
	{
		MonoBehaviour.print ("call initSDK....");
		callSdkApi ("initSDK", string.Empty, string.Empty);
	}
	
	/**
	 * 调用登陆接口
	 */
	public static void login ()
	{
		callSdkApi ("login");
	}


	/**
	 * 调用 注销 接口
	 */
	public static void loginout ()
	{
		callSdkApi ("loginout");
	}

	/**
	 * 调用自动登录接口
	 */
	public static IEnumerator autologin ()
	{
		// The native call runs only when the coroutine is first advanced, and the iterator ends
		// right after.
		callSdkApi("autologin");
		yield break;
	}
	
	/**
	 * 调用注册接口
	 */
	public static void Regist ()
	{
		callSdkApi ("Regist");
	}
	
	/**
	 * 退出游戏接口
	 */
	public static void exitSDK ()
	{
		// The Java method called here is named exit, not exitSDK.
		callSdkApi ("exit");
	}



	/**
	 * 调用提交扩展数据接口
	 */
	public static void submitExtendData (string level, string serverid, string username)
	{
		// Sends the three strings as separate arguments rather than as JSON, unlike pay and
		// tolevelUp.
		callSdkApi ("submitExtendData", level, serverid, username);
	}

	/**
	 * 获取sid
	 */
	public static string getSid ()
	{
		log ("Unity3D getSid calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass (SDK_JAVA_CLASS)) {
				return jc.CallStatic<string>("getSid");
		}
	}

	/**
	 * 获取sessionId
	 */
	public static string getSessionId ()
	{
		log ("Unity3D getSessionId calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass (SDK_JAVA_CLASS)) {
				return jc.CallStatic<string> ("getSessionId");
		}
	}

	public static string getNikename ()
	{
		log ("Unity3D getgetNikename calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass (SDK_JAVA_CLASS)) {
				return jc.CallStatic<string>("getNikename");
		}
	}
	
	/**
	 * 游戏充值接口
	 */
	public static void pay (string final_price, string productDes, string cpParam)
	{
		
		// Only these three string fields are sent, as one JSON object with the keys final_price,
		// productDes and cpParam.
		JsonData obj = new JsonData();
		obj["final_price"] = final_price;
		obj["productDes"] = productDes;
		obj["cpParam"] = cpParam;
		string str = obj.ToJson ();
		callSdkApi ("pay", str);
	}


	/**
	 * 游戏升级接口
	 */
	public static void tolevelUp (int level, int uerid, int curserid)
	{
		// Keys copy the parameter names as spelled, including uerid and curserid, and the values
		// are JSON numbers.
		JsonData uplevel = new JsonData();
		uplevel ["level"] = level;
		uplevel ["uerid"] = uerid;
		uplevel ["curserid"] = curserid;
		Debug.Log ("Lvup------------------------");
		callSdkApi ("tolevelUp", uplevel.ToJson ());
	}
	
	public static void tocharge ()
	{
		callSdkApi ("tocharge");
	}

	/**
	 * 切换账号接口
	 */
	public static void SwitchAccount ()
	{
		callSdkApi ("SwitchAccount");
	}
	public static void ShowToast (int code)
	{
		log ("Unity3D showToast calling...");
		// The toast goes to the showToast method of Unity's current activity, not through the SDK
		// class.
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				jo.Call ("showToast", code);
			}
		}
	}

}
