using System.Collections.Generic;

/// <summary>
/// The player's questions to the GM: how many were asked today, each with its title, text and the
/// GM's reply, and a new question with its title, text and type.
/// </summary>
public class GmOnlinePanel : BasePanel
{
    public UILabel askNumLabel;
    public UILabel askListLabel;

    public UIInput titleInput;
    public UIInput descInput;
    public UIInput typeInput;

    private GmOnLineContoller gmonlineController
    {
        get
        {
            return (GmOnLineContoller)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GmOnline);
        }
    }

    public override void Refresh()
    {
        askNumLabel.text = gmonlineController.asknums.ToString();
        List<string> lines = new List<string>();
        foreach (myAskItemInfo info in gmonlineController.myaskinfo)
        {
            lines.Add(info.askTitle + ": " + info.myAskQuestionsDescInfo + "\n" + info.GmReplyDesc);
        }
        askListLabel.text = string.Join("\n", lines.ToArray());
    }

    /// <summary>
    /// Sends the question, then asks for the list again so that it shows there.
    /// </summary>
    public void SendClick()
    {
        SystemOptionAction.GetInstance().SendGM(titleInput.value, descInput.value, byte.Parse(typeInput.value));
        SystemOptionAction.GetInstance().getGmInfo();
    }
}
