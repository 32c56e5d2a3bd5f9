using System.Collections.Generic;

/// <summary>
/// The player's campaign: the scenes, the stages opened, the stage fought and the one shown on
/// the map, and what the last sweep brought.
/// </summary>
public class GuankaController : IHandler
{
    private List<GuankaSceneInfo> sceneList = new List<GuankaSceneInfo>();

    public List<GuankaMapInfo> MapList = new List<GuankaMapInfo>();

    public GuankaSceneInfo CurrentSceneInfo;

    public GuankaSceneInfo newSceneInfo;

    public bool NeedShowWorldMap;

    /// <summary>
    /// The stage fought or swept.
    /// </summary>
    public GuankaMapInfo CurrentMapInfo;

    /// <summary>
    /// The stage shown on the map.
    /// </summary>
    public GuankaMapInfo CurShowMapInfo;

    public GuankaMapInfo newGuankaInfo;

    /// <summary>
    /// The level of the stage the map shows when the campaign is received.
    /// </summary>
    public int CurrentGuankaLevel = 1;

    public int CurrentSweepCount;

    /// <summary>
    /// The exp each captain got from the last battle.
    /// </summary>
    public int captainExp;

    public bool isFinish;

    public List<MopUpFight> MopUpFightList = new List<MopUpFight>();

    public HandlerType GetHandlerType()
    {
        return HandlerType.GUANKA;
    }

    public void Init(Player player)
    {
        sceneList.Clear();
        foreach (int id in GuankaPool.GetInstance().GetSceneIdList())
        {
            GuankaSceneInfo info = new GuankaSceneInfo();
            info.id = id;
            sceneList.Add(info);
        }
        MapList.Clear();
        isFinish = false;
    }

    public bool IsEnd()
    {
        return isFinish;
    }

    public GuankaSceneInfo GetSceneInfo(int id)
    {
        return sceneList.Find(info => info.id == id);
    }

    /// <summary>
    /// The opened stage of this id, or null.
    /// </summary>
    public GuankaMapInfo GetMapInfo(int id)
    {
        return MapList.Find(info => info.id == id);
    }

    /// <summary>
    /// The opened stage of the highest level.
    /// </summary>
    public GuankaMapInfo GetNowLastMap()
    {
        GuankaMapInfo last = null;
        foreach (GuankaMapInfo info in MapList)
        {
            if (last == null || info.GetLevel() > last.GetLevel())
            {
                last = info;
            }
        }
        return last;
    }

    /// <summary>
    /// Keeps the runs of the sweep and shows them on the results panel.
    /// </summary>
    public void OnApplyMopUp(List<MopUpFight> list)
    {
        MopUpFightList = list;
        PanelManager.GetInstance().ShowPanel(Config.MopUpResultPanel, false, true);
    }
}
