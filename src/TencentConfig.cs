/// <summary>
/// Tencent login state. platform is 1 or 2 for the two login platforms, 0 before login.
/// </summary>
public static class TencentConfig
{
    public static bool logined = false;
    public static bool isNeedTencentLogin = false;
    public static int platform = 0;
}
