/// <summary>
/// DraviTra (America area) login state; loginType is saved as DraviTraLoginType after login.
/// </summary>
public class DraviTraCallbackController
{
    public static byte loginType = 0;
}
