/*
 * Static state shared by the SDK code: isDebug gates callback logging, the callbacks write the
 * login fields, and HuaweiSdk.login sends the four key strings.
 */
using UnityEngine;

/// <summary>
/// Configuration for Huawei sdk
/// 
/// </summary>
public static class HuaweiConfig {
		public static bool isDebug = false;
		public static bool inited = false;
		public static bool logined = false;
		public static bool obtainKeyFail = false;
		public static string username = null;
		public static string token = string.Empty;
		public static string floatKey = "YOUR_FLOAT_KEY";
		public static string appId = "YOUR_APP_ID";
		public static string cpId = "YOUR_CP_ID";
		public static string privateKey = "YOUR_PRIVATE_KEY";
}
