/// <summary>
/// Static flags; P360CallbackMessage sets logined from login, pay and switch-account results.
/// </summary>
public class P360Config
{
  public static bool inited = false;
  public static bool logined = false;
}
