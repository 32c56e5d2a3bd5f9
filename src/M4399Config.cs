/// <summary>
/// 4399 login state, cleared on relogin.
/// </summary>
public static class M4399Config
{
    public static bool logined = false;
    public static string uid = string.Empty;
    public static string state = string.Empty;
}
