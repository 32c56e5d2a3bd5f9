/*
 * Forwards game actions such as init, login, payment and level-up reports to a static Java class
 * on Android through Unity's AndroidJavaClass bridge. Each call creates a fresh AndroidJavaClass
 * and disposes it when done. Actions with no result go through callSdkApi. The getters call
 * CallStatic<string> directly to read a value back synchronously. Payment and level data are
 * packed into one JSON string with JsonData before crossing the bridge, so the Java side receives
 * a single string argument.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class AiPaiGameSDK : MonoBehaviour
{
	private const string SDK_JAVA_CLASS = "com.briredor.ltjd.aipai.AiPaiSDK";

	/// <summary>
	/// Resolves the Java class by name and invokes the named static method with args; the using
	/// block releases the class reference after every call. Argument types and order must match the
	/// Java method, or the lookup fails at runtime.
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

	public static void initSDK (){
		MonoBehaviour.print ("call initSDK....");
		// Passes two empty strings as the Java method's two arguments.
		callSdkApi ("initSDK",string.Empty, string.Empty);
	}
	
	public static void login (){
		callSdkApi("login");
	}

	/// <summary>
	/// Returns an iterator only so callers can run it as a coroutine; the native call happens on
	/// the first MoveNext, and the iterator then ends at once.
	/// </summary>
	public static IEnumerator autologin ()
	{
		callSdkApi("autologin");
		yield break;
	}
	
	public static void Regist (){
		callSdkApi("Regist");
	}
	
	/// <summary>
	/// Unlike the void wrappers, this reads a string return value synchronously from the Java side.
	/// </summary>
	public static string getSid (){
		log("Unity3D getSid calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
            return jc.CallStatic<string>("getSid");
        }
	}
	
	public static string getSessionId (){
		log("Unity3D getSessionId calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
            return jc.CallStatic<string>("getSessionId");
        }
	}
	
	public static string getNikename (){
		log("Unity3D getgetNikename calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
            return jc.CallStatic<string>("getNikename");
        }
	}

    /// <summary>
    /// Each argument becomes a key of the same name in one JSON object. The three int parameters
    /// stay JSON numbers and the rest stay strings, so getdiamond 60 serializes as "getdiamond":60.
    /// </summary>
    public static void pay(string productid, string final_price, string productName, string productDes, string price, string serverid, string serverName, int getdiamond, int userlevel, int userId, string cpParam)
    {
        JsonData  onlinepay = new JsonData();

        onlinepay["productid"] = productid;
        onlinepay["final_price"] = final_price;
        onlinepay["productName"] = productName;
        onlinepay["productDes"] = productDes;
        onlinepay["price"] = price;
        onlinepay["serverid"] = serverid;
        onlinepay["serverName"] = serverName;
        onlinepay["getdiamond"] = getdiamond;
        onlinepay["userlevel"] = userlevel;
        onlinepay["userId"] = userId;
        onlinepay["cpParam"] = cpParam;
        string jsonto_json = onlinepay.ToJson();
        callSdkApi("pay", jsonto_json);
    }

    /// <summary>
    /// The JSON keys copy the parameter names as spelled, including uerid and curserid, and all
    /// three values are numbers.
    /// </summary>
    public static void tolevelUp(int level, int uerid, int curserid)
    {
        JsonData  uplevel = new JsonData();
        uplevel["level"] = level;
        uplevel["uerid"] = uerid;
        uplevel["curserid"] = curserid;
        Debug.Log("Lvup------------------------");
        callSdkApi("tolevelUp", uplevel.ToJson());
    }

    public static void tocharge()
    {
        callSdkApi("tocharge");
    }
	//切换账号
    public static void SwitchAccount()
    {
        callSdkApi("SwitchAccount");
    }

    /// <summary>
    /// Calls the instance method showToast on Unity's current Android activity rather than on the
    /// SDK class, passing the int code.
    /// </summary>
    public static void ShowToast(int code)
    {
        log("Unity3D showToast calling...");
        // Nested using blocks dispose both the class and the activity reference once the call
        // returns.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("showToast", code);
            }
        }
    }

}
