/// <summary>
/// Login and pay codes reuse the same numbers with different meanings (1 is LoginSuccess but
/// PayFail), so check which callback a code came from.
/// </summary>
public class P360StatusCode
{
    /// <summary>
    /// 登录失败
    /// </summary>
    public const int LoginFail = -1;
    /// <summary>
    /// 登录成功
    /// </summary>
    public const int LoginSuccess = 1;
    /// <summary>
    /// 支付成功
    /// </summary>
    public const int PaySuccess = 0;
    /// <summary>
    /// 支付失败
    /// </summary>
    public const int PayFail = 1;
    /// <summary>
    /// 支付取消
    /// </summary>
    public const int PayCanel = -1;
    /// <summary>
    /// 支付充值
    /// </summary>
    public const int Paying = -2;
    /// <summary>
    /// 刷新token失败
    /// </summary>
    public const int AcessTokenOutData = 4010201;
    /// <summary>
    /// 刷新qt失败
    /// </summary>
    public const int QTOutData = 4009911;
    /// <summary>
    /// 退出游戏
    /// </summary>
    public const int QuitGame = 2;
    /// <summary>
    /// 取消退出游戏
    /// </summary>
    public const int QuitGameCanel = 0;
    /// <summary>
    /// 发送是否是切换账号，只有切换账号才走BGo
    /// </summary>
    public static bool IsSwitchAccount = true;

}
