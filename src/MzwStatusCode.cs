/// <summary>
/// Codes MzwCallbackMessage compares results with; init and login success share the value 1.
/// </summary>
public class MzwStatusCode
{
  public const int INIT_SUCCESS = 1;
  public const int INIT_FAIL = 0;
  public const int LOGIN_SUCESS = 1;
  public const int LOGIN_FAIL = 0;
  public const string PAY_SUCESS = "1";
}
