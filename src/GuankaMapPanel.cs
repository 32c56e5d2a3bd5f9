/// <summary>
/// The campaign map: the text and the details of the stage shown.
/// </summary>
public class GuankaMapPanel : BasePanel
{
    private static GuankaMapPanel instance;

    public UILabel desLabel;

    public UILabel challengeLabel;

    private GuankaController guankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController; }
    }

    public static GuankaMapPanel GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the text and the details of the stage shown.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        ShowDesText();
        ShowGuankaDetail();
    }

    public void ShowDesText()
    {
        desLabel.text = guankaController.CurShowMapInfo.describe.Replace("\\n", "\n");
    }

    /// <summary>
    /// The challenges left of the stage's maximum.
    /// </summary>
    public void ShowGuankaDetail()
    {
        GuankaMapInfo info = guankaController.CurShowMapInfo;
        challengeLabel.text = info.challengeNum + "/" + info.challengeMaxNum;
    }
}
