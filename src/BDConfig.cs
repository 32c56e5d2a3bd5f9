/*
 * Static SDK settings and shared state: the debug flag, the app id and key, the init and login
 * flags, and the selected server's id and name.
 */
using UnityEngine;

public class BDConfig {
	/**
	 * 是否为调试模式
	 */
	public static bool DebugMode = true;
	/**
	 * 应用ID
	 */
	public static int AppId = 0;
	/**
	 * 应用KEY
	 */
	public static string AppKey = "YOUR_APP_KEY";
	
	public static bool inited = true;
		
	public static bool logined = false;	

	public static int serverid;

	public static string servername = "test1";
}
