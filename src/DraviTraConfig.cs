/// <summary>
/// DraviTra's Facebook login state: the settings offer to log out of Facebook while logged in.
/// </summary>
public static class DraviTraConfig
{
    public static bool logined = false;
}
