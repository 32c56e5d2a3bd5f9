/// <summary>
/// Static flags; OppoGameSdk.OnGetUserInfo sets logined from whether the token is empty.
/// </summary>
public class OppoConfig
{
  public static bool inited = false;
  public static bool logined = false;
}
