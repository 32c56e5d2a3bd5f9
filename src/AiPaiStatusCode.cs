/// <summary>
/// Holds result codes for init and login, where 1 means success and 0 failure; payment success is
/// the string "1".
/// </summary>
public class AiPaiStatusCode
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
	public const int LOGIN_SUCESS = 1;
	/**
	 * 验证失败
	 */
	public const int LOGIN_FAIL = 0;
	
	/***
	 * 支付成功
	 */
	public const string PAY_SUCESS = "1";
}
