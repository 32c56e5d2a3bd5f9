/// <summary>
/// EFun signed login values, sent to the login server and the game server as held here.
/// </summary>
public static class EFunState
{
    public static string userid = string.Empty;
    public static string timestamp = string.Empty;
    public static string sign = string.Empty;
}
