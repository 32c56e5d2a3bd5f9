/// <summary>
/// Static state shared with MzwCallbackMessage: the debug logging switch, init and login flags, and
/// the login token.
/// </summary>
public static class MzwConfig
{
  public static bool isDebug = false;
  public static bool inited = false;
  public static bool logined = false;
  public static string token = string.Empty;
}
