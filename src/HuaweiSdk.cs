using UnityEngine;

/// <summary>
/// Unity3D sdk interated with Android HuaweiGameSDK
/// </summary>
public class HuaweiSdk : MonoBehaviour
{
	/// <summary>
	/// java class used to interact with unity
	/// </summary>
	private const string SDK_JAVA_CLASS = "com.aly.ltjd.huawei.HuaweiGameSDK";
	
	/// <summary>
	/// init sdk
	/// </summary>
	public static void initSDK ()
	{
		callSdkApi ("initSDK");
	}

	/// <summary>
	/// login
	/// </summary>
	public static void login ()
	{
		// The argument order must match the static Java login method.
		callSdkApi ("login",HuaweiConfig.floatKey,HuaweiConfig.appId,HuaweiConfig.cpId,HuaweiConfig.privateKey);
	}

	/// <summary>
	/// logout
	/// </summary>
	public static void logout ()
	{
		callSdkApi ("logout");
	}

	/// <summary>
	/// notify zone and roleinfo
	/// </summary>
	/// <param name='zoneName'>
	/// Zone name.
	/// </param>
	/// <param name='roleId'>
	/// Role identifier.
	/// </param>
	/// <param name='roleName'>
	/// Role name.
	/// </param>
	public static void notifyZone (string zoneName, string roleId, string roleName)
	{
		callSdkApi ("notifyZone", zoneName, roleId, roleName);
	}

	/// <summary>
	/// go to pay
	/// </summary>
	/// <param name="money">RMB , eg:300 equal 3yuan</param>
	/// <param name="productname">the product name which you buying. eg:“10元宝”</param>
	/// <param name='externStr'>
	/// key-value pair should be a json string , eg: {"key":"value"} </param>
	public static void pay(int money,string productname, string externStr){
        // Money uses the unit from the summary, where 300 means 3 yuan. The extern value is
        // serialized as a JSON string field, not a nested object.
        JsonData param = new JsonData ();
        param["money"] = money;
        param["productname"] = productname;
        param["extern"] = externStr;

		string format = param.ToJson ();
		callSdkApi ("pay", format);
	}

	public static void createFloatButton() {
		callSdkApi ("createFloatButton");
	}
    public static void submitExtendData(string dataStr) {
        callSdkApi("submitExtendData", dataStr);
    }
	//退出游戏
	public static void exitSDK(){
		callSdkApi ("exitSDK");
	}

	/// <summary>
	/// 调用Android原生SDK方法API
	/// </summary>
	/// <param name='apiName'>
	/// Api name.
	/// </param>
	/// <param name='args'>
	/// Arguments.
	/// </param>
	private static void callSdkApi (string apiName, params object[] args)
	{
		log ("Unity3D " + apiName + " calling...");
		// Each call opens a new class handle and disposes it. The Java method must be static, with
		// parameter types matching args.
		using (AndroidJavaClass jc = new AndroidJavaClass (SDK_JAVA_CLASS)) {
			jc.CallStatic (apiName, args);
		}
	}


	
	/// <summary>
	/// 打印日志
	/// </summary>
	/// <param name='msg'>
	/// Message.
	/// </param>
	private static void log(string msg){
		
		// Always prints, unlike the isDebug check in HuaweiCallbackMessage.
		print(msg);
	}

    /// <summary>
    /// 拉起Android平台native方法
    /// </summary>
    /// <param name="code">错误码</param>
    public static void ShowToast(int code)
    {
        log("Unity3D showToast calling...");
        // showToast is called on the current activity instance, not on HuaweiGameSDK. Both Java
        // handles are disposed.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ajo.Call("showToast",code);
            }
        }  
    }
}
