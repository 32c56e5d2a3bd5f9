/*
 * Result codes where 0 is success and failures are negative, grouped by tens. -1 is a network
 * error, the -10s are init, the -20s login and the -30s payment, where -32 means an order was
 * submitted.
 */
using UnityEngine ;

public class BDStatusCode
{
	/**
	 * 成功
	 */
	public const int BD_SUCCESS = 0;
	/**
	 * 网络异常
	 */
	public const int BD_RESULT_NET_ERROR = -1;
	/**
	 * 初始化失败
	 */
	public const int BD_INIT_FAIL = -10;
	/**
	 * 登录取消
	 */
	public const int BD_LOGIN_CANCEL = -20;
	/**
	 * 登录失败 
	 */
	public const int BD_LOGIN_FAIL = -21;

	/**
	 * 用户取消支付
	 */
	public const int BD_PAY_CANCEL = -30;
	/**
	 * 支付失败
	 */
	public const int BD_PAY_FAIL = -31;
	/**
	 * 成功提交订单
	 */
	public const int BD_PAY_SUBMIT_ORDER = -32;
	
}
