/// <summary>
/// Sends the friend requests.
/// </summary>
public class FriendAction
{
    private static FriendAction instance;

    public static FriendAction GetInstance()
    {
        if (instance == null)
        {
            instance = new FriendAction();
        }
        return instance;
    }

    /// <summary>
    /// Asks the player with this id to be a friend.
    /// </summary>
    public void MakeFriend(int id)
    {
        Util.ByteBuffer buffer = new Util.ByteBuffer();
        buffer.WriteInt32(id);
        GameClientNet.NetMsg.SendMsg((ushort)ClientMsgId.SEND_MAKE_FRIEND, buffer);
    }
}
