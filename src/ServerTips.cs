/// <summary>
/// A text the game server sends to be shown as a tip.
/// </summary>
public class ServerTips
{
    private string tip = string.Empty;

    public void SetTip(string tip)
    {
        this.tip = tip;
    }

    public string GetTip()
    {
        return tip;
    }
}
