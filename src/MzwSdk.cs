/*
 * Static wrappers that call methods of the Java class named in SDK_JAVA_CLASS by name, opening and
 * disposing the class each time. Pay and giftCode pack their arguments into one JSON string first.
 * ShowToast calls showToast on Unity's current activity instead.
 */
using UnityEngine;

public class MzwSdk : MonoBehaviour
{
  private const string SDK_JAVA_CLASS = "com.aly.ltjd.mzw.MzwGameSdk";

  public static void initSDK()
  {
    MzwSdk.callSdkApi("initSDK");
  }

  public static void login()
  {
    MzwSdk.callSdkApi("login");
  }

  public static void logout()
  {
    MzwSdk.callSdkApi("logout");
  }

  public static void getPersonInfo()
  {
    MzwSdk.log("Unity3D getPersonInfo calling...");
    // Passes TencentConfig.platform as the only argument.
    MzwSdk.callSdkApi("getPersonInfo", TencentConfig.platform);
  }

  public static void notifyZone(string zoneName, string roleId, string roleName)
  {
    MzwSdk.callSdkApi("notifyZone", zoneName, roleId, roleName);
  }

  public static void pay(int money, string productname, string externStr)
  {
    // Sends one JSON string argument; e.g. pay(600, "gems", "x") yields an object with money 600,
    // productname "gems" and extern "x".
    JsonData jsonData = new JsonData();
    jsonData["money"] = (JsonData) money;
    jsonData["productname"] = (JsonData) productname;
    jsonData["extern"] = (JsonData) externStr;
    string json = jsonData.ToJson();
    MzwSdk.callSdkApi("pay", (object) json);
  }

  public static void submitExtendData(string dataType, string dataStr)
  {
    MzwSdk.callSdkApi("submitExtendData", dataType, dataStr);
  }

  public static void exitSDK()
  {
    MzwSdk.callSdkApi("exitSDK");
  }

  public static void giftCode(string code)
  {
    JsonData jsonData = new JsonData();
    jsonData["code"] = (JsonData) code;
    MzwSdk.callSdkApi("giftCode", jsonData.ToJson());
  }

  private static void callSdkApi(string apiName, params object[] args)
  {
    MzwSdk.log("Unity3D " + apiName + " calling...");
    using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
      jc.CallStatic(apiName, args);
  }

  private static void log(string msg)
  {
    print(msg);
  }

  public static void ShowToast(int code)
  {
    MzwSdk.log("Unity3D showToast calling...");
    using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
    {
      // Fetches the current activity from com.unity3d.player.UnityPlayer and calls its instance
      // method showToast with code.
      using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
        androidJavaObject.Call("showToast", code);
    }
  }
}
