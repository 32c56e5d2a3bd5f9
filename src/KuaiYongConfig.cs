/// <summary>
/// KuaiYong login state; uid is field 5 of the login server's reply.
/// </summary>
public static class KuaiYongConfig
{
    public static string uid = string.Empty;
}
