/*
 * Sends the energy recovery request as message 1201 with no body. When reply 1202 comes in through
 * ProcessMessage, it reads one Int32 and passes it to the current player's currency handler.
 */
using GameClientNet;
using Util;

/// <summary>
/// The energy recovery request and its reply, the time left until the next point of energy.
/// </summary>
public class CodeAction : IAction
{
    static CodeAction instance;

    public static CodeAction GetInstance()
    {
        if (instance == null)
        {
            instance = new CodeAction();
        }
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer buffer)
    {
        switch (msgId)
        {
            case 1202:
                OnApplyRecoverJingLi(buffer);
                break;
        }
    }

    public void ApplyRecoverJingLi()
    {
        NetMsg.SendMsg(1201, null);
    }

    public void OnApplyRecoverJingLi(ByteBuffer buffer)
    {
        int lastRecoverTime;
        buffer.ReadInt32(out lastRecoverTime);
        // The handler is looked up again on every reply, so a player must already be set on
        // GameManager when 1202 arrives.
        CurrencyController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        controller.OnApplyRecoverJingLi(lastRecoverTime);
    }
}
