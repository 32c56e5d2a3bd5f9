/*
 * Routes each server message to a singleton action chosen by its id. Ids that have no action are
 * logged as errors and dropped.
 */
using Util;

/// <summary>
/// Hands each message from the game server to the action that decodes it.
/// </summary>
public class MainAction
{
    private static MainAction instance;

    public static MainAction GetInstance()
    {
        if (instance == null)
        {
            instance = new MainAction();
        }
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer buffer)
    {
        IAction action = GetAction(msgId);
        if (action == null)
        {
            UnityEngine.Debug.LogError("No action for message " + msgId);
            return;
        }
        action.ProcessMessage(msgId, buffer);
    }

    private IAction GetAction(ushort msgId)
    {
        // Integer division groups ids by hundreds: 1605 / 100 is 16, so that id goes to
        // GuankaAction. 10000 / 100 is 100, not 11, so that id is named on its own.
        if (msgId / 100 == 11 || msgId == 10000)
        {
            return PlayerAction.GetInstance();
        }
        if (msgId / 100 == 12)
        {
            return CodeAction.GetInstance();
        }
        if (msgId / 100 == 25)
        {
            return ChatAction.GetInstance();
        }
        if (msgId / 100 == 14)
        {
            return WarshipAction.GetInstance();
        }
        if (msgId / 100 == 16)
        {
            return GuankaAction.GetInstance();
        }
        if (msgId / 100 == 19)
        {
            return SailorAction.GetInstance();
        }
        if (msgId / 100 == 34)
        {
            return SystemOptionAction.GetInstance();
        }
        if (msgId / 100 == 27)
        {
            return FundAction.GetInstance();
        }
        // Any hundreds block not listed here gets null, which ProcessMessage reports.
        return null;
    }
}
