/// <summary>
/// One logic server of the server list.
/// </summary>
public class ServerInfo
{
    public int index;
    public int Logicid;
    public string Logicname;
    public string Logicip;
    public ushort LogicPort;
    public ServerState Status2;
    public bool isHaveRole;
}
