/*
 * Holds this SDK's result codes. Login success is 0 and login failure is 1, the reverse of init.
 * Exit success shares the value 0 with login success.
 */
using UnityEngine ;

public class AnZhiStatusCode : MonoBehaviour
{
	
	/**
	 * 游戏初始化成功
	 */
	public const int INIT_SUCCESS = 1;
	/**
	 * 游戏初始化失败
	 */
	public const int INIT_FAIL = 0;
	/**
	 * 验证成功
	 */
	public const int LOGIN_SUCESS = 0;
	/**
	 * 验证失败
	 */
	public const int LOGIN_FAIL = 1;
	/***
	 * 支付成功
	 */
	public const int PAY_SUCESS = 1;
	/**
	 * 退出游戏成功
	 */
	public const int KEY_OUT_GAME = 0;
}
