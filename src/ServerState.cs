/// <summary>
/// State of a logic server in the server list; every state but NoOpen can be entered.
/// </summary>
public enum ServerState : byte
{
    NoOpen = 0,
    Hot = 1,
    New = 2,
    Recommend = 3,
}
