/*
 * A static bridge to a second native Android SDK class, built like the other SDK wrappers: void
 * requests go through callSdkApi, and getters call the Java class directly and return its string.
 * All members are static, and no state is kept between calls.
 */
using UnityEngine;

public class P360GameSdk: MonoBehaviour {

	private const string SDK_JAVA_CLASS = "cn.p360.gamesdk.unity3d.P360GameSdk";
	
	/// <summary>
	/// Creates and disposes a fresh AndroidJavaClass on each call, so no JNI handle lives between
	/// calls.
	/// </summary>
	private static void callSdkApi(string apiName, params object[] args){
		log("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
		{
			jc.CallStatic(apiName, args);
		}
	}
	
	private static void log(string msg){
		Debug.Log(msg);
	}

	public static void initSDK(){
	}
	
	public static void login(){
		callSdkApi("login");
	}

	public static string getAccessToken(){
		log("Unity3D getAccessToken calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
		{
			return jc.CallStatic<string>("getAccessToken");
		}
	}
	
	public static string getSid(){
		log("Unity3D getSid calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
		{
			return jc.CallStatic<string>("getSid");
		}
	}
	
	public static string getNikename(){
		log("Unity3D getgetNikename calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
		{
			return jc.CallStatic<string>("getNikename");
		}
    }   
    //支付
    public static void pay(int moneyAmount, string productName,
            string productId, string backUrl, string appName, string userName,
            string userId, string appExt){
		// moneyAmount is turned into a string, so the Java pay method receives eight strings; for
		// example, 600 is sent as "600".
		callSdkApi("pay", moneyAmount.ToString(), productName, productId, backUrl, appName, userName, userId, appExt);
	}
	
	public static void setQihooUserInfo(string id, string name, string nick){
		log("Unity3D setQihooUserInfo calling...");
		// Logs the three user values in plain text before forwarding them.
		log("id=" + id + ",name=" + name + ",nick=" + nick);
		callSdkApi("setQihooUserInfo", id, name, nick);
	}
	
	public static void exitSDK(){
		callSdkApi("exitSDK");
	}
	
	public static void SwitchAccount(){
		callSdkApi("SwitchAccount");
	}

    //上报积分
    public static void uploadScore(int score)
    {
    }
}
