using System.Collections.Generic;

/// <summary>
/// The player's friends, registered with the player under HandlerType.Friend.
/// </summary>
public class FriendController : IHandler
{
    private List<ChatPlayerInfo> friendList = new List<ChatPlayerInfo>();

    public HandlerType GetHandlerType()
    {
        return HandlerType.Friend;
    }

    public void Init(Player player)
    {
    }

    public bool IsEnd()
    {
        return true;
    }

    /// <summary>
    /// The friend with this player id; null if the player is not a friend.
    /// </summary>
    public ChatPlayerInfo GetFromFriendList(int id)
    {
        return friendList.Find(friend => friend.playid == id);
    }

    /// <summary>
    /// The id a player is shown by: the server's id before the player's own, which is only
    /// unique on its server.
    /// </summary>
    public static long GetShownId(int id)
    {
        return AccountControl.GetInstance().currentServerId * 1000000L + id;
    }
}
