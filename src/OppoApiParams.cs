/// <summary>
/// Result code constants for OppoGameSdk callbacks. OppoCallbackMessage compares login and
/// user-info codes with SUCESS and FAILED. The other codes are grouped by thousands: 1xxx global,
/// 2xxx login, 3xxx and 5xxx payment, 4xxx charge.
/// </summary>
public class OppoApiParams
{
  public const int SUCESS = 1;
  public const int FAILED = 0;
  public const int GLOBAL_CODE_OK = 1001;
  public const int GLOBAL_CODE_NOT_LOGIN = 1002;
  public const int GLOBAL_CODE_NET_ERROR = 1003;
  public const int GLOBAL_CODE_SYSTEM_ERROR = 1004;
  public const int GLOBAL_CODE_TOKEN_TIMEOUT = 1005;
  public const int GLOBAL_CODE_REQUEST_ERROR = 1006;
  public const int GLOBAL_CODE_SYSTEM_UNKNOW = 1007;
  public const int GLOBAL_CODE_USER_CANCEL = 1008;
  public const int GLOBAL_CODE_NOT_JSON = 1009;
  public const int GLOBAL_CODE_LOGIN_ERROR = 1010;
  public const int LOGIN_CODE_ALREADY_LOGIN = 2001;
  public const int PAYMENT_CODE_USER_BALANCE_NOT_ENOUGH = 3001;
  public const int CHARGE_CODE_FAILURE = 4001;
  public const int PAYMENT_CODE_NDOU_NOT_ENOUGH = 5001;
  public const int PAYMENT_CODE_NDOU_ORDER_REPEAT = 5002;
}
