/// <summary>
/// Success values differ by kind: init and login use 1, pay uses 0. Always compare against the
/// constant for the matching kind.
/// </summary>
public class HuaweiStatusCode
{
    public const int INIT_SUCCESS = 1;

    /// <summary>
    /// 初始化失败,参见msg错误信息
    /// </summary>
    public const int INIT_FAIL = 0;

    /// <summary>
    /// 登陆成功
    /// </summary>
    public const int LOGIN_SUCESS = 1;

    /// <summary>
    /// 登陆失败
    /// </summary>
    public const int LOGIN_FAIL = 0;

    /// <summary>
    /// 支付成功
    /// </summary>
    public const int PAY_SUCESS = 0;



}
