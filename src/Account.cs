/// <summary>
/// The logged-in account of the login server.
/// </summary>
public class Account
{
    public uint id;
    public string name = string.Empty;
    public byte isGM;
    public string latitude = "0";
    public string longitude = "0";
}
