using System.Collections.Generic;

/// <summary>
/// The player's questions to the GM: how many were asked, the list read from the server, and
/// whether a GM reply is waiting; the reply state is asked for when the player enters the game.
/// </summary>
public class GmOnLineContoller : IHandler
{
    public int asknums;

    public byte gmReplyState;

    public List<myAskItemInfo> myaskinfo = new List<myAskItemInfo>();

    /// <summary>
    /// A GM reply waits to be read: the settings mark it with a dot.
    /// </summary>
    public bool HasNewReply
    {
        get { return gmReplyState == 1; }
    }

    public HandlerType GetHandlerType()
    {
        return HandlerType.GmOnline;
    }

    public void Init(Player player)
    {
        asknums = 0;
        gmReplyState = 0;
        myaskinfo.Clear();
        SystemOptionAction.GetInstance().sendStartGameGMInfo();
    }

    public bool IsEnd()
    {
        return true;
    }
}
