/*
 * Shared static state written by the callback controller: the debug switch, the init and login
 * flags, and the login token.
 */
using UnityEngine;

public class AnZhiConfig : MonoBehaviour {
	/**
	 * 设置是否为调试模式
	 */
	public  static bool isDebug = false;
	public static bool inited = false;
	public static bool logined = false;
	public static string token = string.Empty;
}
