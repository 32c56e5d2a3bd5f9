using System.Collections.Generic;

/// <summary>
/// A group of servers on the server list; it shows whether the account has a role in any of them.
/// </summary>
public class ServerGroup
{
    public List<ServerInfo> servers = new List<ServerInfo>();
    public bool isHaveRole;

    public void getGroupState()
    {
        isHaveRole = servers.Exists(server => server.isHaveRole);
    }
}
