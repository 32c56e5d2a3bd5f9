using System.Collections;

/// <summary>
/// The campaign map: the stages opened, the text and the details of the stage shown, and its buttons.
/// </summary>
public class GuankaMapPanel : BasePanel
{
    private static GuankaMapPanel instance;

    public UILabel desLabel;

    public UILabel challengeLabel;

    public UIGrid guankaGrid;

    private UIItemListPool guankaItemPool = new UIItemListPool();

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

    public override IEnumerator Init()
    {
        guankaItemPool.Init(Config.GuanKaNoteItem, 1, guankaGrid.gameObject);
        yield break;
    }

    public override IEnumerator Show()
    {
        ShowDesText();
        yield break;
    }

    /// <summary>
    /// Lists the stages opened and shows the details of the stage shown.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        guankaItemPool.Refresh(guankaController.MapList, "SetItem", null);
        guankaGrid.Reposition();
        ShowGuankaDetail();
    }

    /// <summary>
    /// Shows the text of the stage shown and asks for its details, which the answer shows.
    /// </summary>
    public void ShowDesText()
    {
        desLabel.text = guankaController.CurShowMapInfo.describe.Replace("\\n", "\n");
        GuankaAction.GetInstance().ApplyGuankaInfo((short)guankaController.CurShowMapInfo.id);
    }

    /// <summary>
    /// The challenges left of the stage's maximum.
    /// </summary>
    public void ShowGuankaDetail()
    {
        GuankaMapInfo info = guankaController.CurShowMapInfo;
        challengeLabel.text = info.challengeNum + "/" + info.challengeMaxNum;
    }

    /// <summary>
    /// Battles the stage shown.
    /// </summary>
    public void OnBattle()
    {
        GuankaAction.GetInstance().ApplyStartBattle((ushort)guankaController.CurShowMapInfo.id);
    }

    public void OnMopUpOnce()
    {
        MopUp(true);
    }

    public void OnMopUpTen()
    {
        MopUp(false);
    }

    /// <summary>
    /// Sweeps the stage shown.
    /// </summary>
    private void MopUp(bool isMopUpOnce)
    {
        guankaController.CurrentMapInfo = guankaController.CurShowMapInfo;
        GuankaAction.GetInstance().ApplyMopUp(isMopUpOnce);
    }

    /// <summary>
    /// Resets the challenges of the stage shown.
    /// </summary>
    public void OnReset()
    {
        GuankaAction.GetInstance().ReSetGuankaCount((short)guankaController.CurShowMapInfo.id);
    }

    /// <summary>
    /// The boxes of the current scene, at positions 1 to 3.
    /// </summary>
    public void OnOpenBox1()
    {
        GuankaAction.GetInstance().ApplyOpenBox(guankaController.CurrentSceneInfo, 1);
    }

    public void OnOpenBox2()
    {
        GuankaAction.GetInstance().ApplyOpenBox(guankaController.CurrentSceneInfo, 2);
    }

    public void OnOpenBox3()
    {
        GuankaAction.GetInstance().ApplyOpenBox(guankaController.CurrentSceneInfo, 3);
    }
}
