/// <summary>
/// Kugou login state, cleared on relogin.
/// </summary>
public static class KugouConfig
{
    public static bool logined = false;
    public static string username = string.Empty;
    public static string token = string.Empty;
}
