/*
 * Drives the stage flow end to end: entering the game, tapping stages on the map panel, fighting
 * and ending battles, sweeping, resetting, opening scene boxes and catching captains. After each
 * step it checks the stage controller, the battle controller and the panels. The helpers chain:
 * Choose shows the map and clicks an item, and Win starts a battle from it and ends it with stars.
 * Sync sends a stage-info request and waits for its answer, so any request sent before it has been
 * handled. Stage objects come from the shared pool, so the controller and the tests see the same
 * instances.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Util;
using Xunit;
using T = Currency.CURRENCY_TYPE;

public class GuankaTests : GameTest
{
    static GuankaAction A { get { return GuankaAction.GetInstance(); } }
    static GuankaController G(Player p) { return (GuankaController)p.GetHandler(HandlerType.GUANKA); }
    static BattleController B(Player p) { return (BattleController)p.GetHandler(HandlerType.BATTLE); }
    /// <summary>
    /// Returns null until the captain has been added.
    /// </summary>
    static Officer Captain(Player p, int id) { return ((OfficerHandler)p.GetHandler(HandlerType.Officer)).GetOfficer(id); }
    static GuankaMapInfo Stage(int id) { return GuankaPool.GetInstance().GetGuankaInfo(id); }

    /// <summary>Fights the stage and wins it with the stars; returns when the result is in.</summary>
    static void Win(Player p, short id, byte stars)
    {
        // The first wait requires this stage to be current and the previous result's exp to be
        // cleared; ExpNum above 0 then marks the new result.
        Choose(id).OnBattle();
        Until(() => G(p).CurrentMapInfo != null && G(p).CurrentMapInfo.id == id && B(p).ExpNum == 0);
        A.GuankaEnd(id, stars, 0);
        Until(() => B(p).ExpNum > 0);
    }

    /// <summary>Asks for the stage's info and waits for it, so every earlier request has been answered.</summary>
    static void Sync(GuankaMapInfo info)
    {
        // -1 marks the field as unanswered until the server's stage info overwrites it.
        info.reSetNeedDim = -1;
        A.ApplyGuankaInfo((short)info.id);
        Until(() => info.reSetNeedDim != -1);
    }

    static GuankaMapPanel ShowMap()
    {
        PanelManager.GetInstance().ShowPanel("Prefabs/UI/GuankaMapPanel");
        Until(() => GuankaMapPanel.GetInstance() != null);
        return GuankaMapPanel.GetInstance();
    }

    /// <summary>Shows the map and taps the stage's item on it.</summary>
    static GuankaMapPanel Choose(int id)
    {
        GuankaMapPanel panel = ShowMap();
        Until(() => Item(panel, id) != null);
        // The click is sent as a message, the same way a tap on the item would arrive.
        Item(panel, id).SendMessage("OnClick");
        return panel;
    }

    static GuanKaNoteItem Item(GuankaMapPanel panel, int id)
    {
        // Returns null until the grid has built the item for that stage.
        return panel.guankaGrid.GetComponentsInChildren<GuanKaNoteItem>().FirstOrDefault(i => i.guanka.id == id);
    }

    [Fact]
    public void StageStateOpensWhatItListsWithTheLastOpenSceneCurrentAndTheStageAtTheLevelShown()
    {
        Player p = EnterGame("ann");
        GuankaController g = G(p);
        // After entering, only stage 101 is listed, open with 12 challenges, scene 1 is current
        // and scene 2 is closed.
        Assert.True(g.isFinish);
        Assert.Equal(new[] { Stage(101) }, g.MapList);
        Assert.Equal((GuankaState.OPEN, 12), (Stage(101).State, Stage(101).challengeNum));
        Assert.Equal((1, GuankaState.CLOSE), (g.CurrentSceneInfo.id, g.GetSceneInfo(2).State));
        Assert.Same(Stage(101), g.CurShowMapInfo);

        // Re-initialising gives the player fresh handlers, so the handler is fetched again.
        p.Init();
        g = G(p);
        g.CurrentGuankaLevel = 2;
        // The message is a leading 16-bit zero, then the sweep count 3 and a scene count of 3.
        // Each scene is an id, a state and three box states. Then come a stage count and each
        // stage's id, challenges, state, stars and reset count.
        var buffer = new ByteBuffer();
        buffer.WriteInt16(0);
        buffer.WriteInt16(3);
        buffer.WriteByte(3);
        foreach (short scene in new short[] { 1, 99, 2 })
        {
            buffer.WriteInt16(scene); buffer.WriteByte((byte)scene); buffer.WriteByte(2); buffer.WriteByte(1); buffer.WriteByte(0);
        }
        buffer.WriteInt16(2);
        foreach (short stage in new short[] { 999, 102 })
        {
            buffer.WriteInt16(stage); buffer.WriteUInt16(4); buffer.WriteByte(2); buffer.WriteByte(3); buffer.WriteByte(1);
        }
        // Ids 99 and 999 are not in the tables and leave no trace. The last open scene, 2, becomes
        // current, and only the known stage 102 is listed and shown.
        MainAction.GetInstance().ProcessMessage(1602, new ByteBuffer(buffer.ToArray()));

        Assert.Equal(3, g.CurrentSweepCount);
        Assert.Equal((2, GuankaState.PASS), (g.CurrentSceneInfo.id, g.CurrentSceneInfo.State));
        Assert.Equal(new byte[] { 2, 1, 0 }, g.GetSceneInfo(1).BoxStateList);
        Assert.Equal(new[] { Stage(102) }, g.MapList);
        Assert.Equal((4, GuankaState.PASS, 3, 1), (Stage(102).challengeNum, Stage(102).State, Stage(102).StarNums, Stage(102).reSetCount));
        Assert.Same(Stage(102), g.CurShowMapInfo);
    }

    [Fact]
    public void FirstWinsOpenTheNextStageAndTheNextSceneAndShowTheNewStage()
    {
        Player p = EnterGame("ben");
        GuankaController g = G(p);
        // A first win on 101 opens 102 in the same scene, so the world map is not needed. Winning
        // 102 opens 201 in scene 2, which does need it.
        Win(p, 101, 3);
        Until(() => g.newGuankaInfo != null);
        Assert.Equal((102, GuankaState.OPEN, false), (g.newGuankaInfo.id, g.newGuankaInfo.State, g.NeedShowWorldMap));
        Assert.Same(g.newGuankaInfo, g.CurShowMapInfo);

        Win(p, 102, 3);
        Until(() => g.newGuankaInfo.id == 201);
        Assert.Same(g.GetSceneInfo(2), g.newSceneInfo);
        Assert.Equal((GuankaState.OPEN, true), (g.newSceneInfo.State, g.NeedShowWorldMap));
        Assert.Equal(new[] { 101, 102, 201 }, g.MapList.Select(m => m.id));
        Assert.Same(Stage(201), g.CurShowMapInfo);

        g.NeedShowWorldMap = false;
        // Message 1604 with these bytes raises the world-map flag again.
        MainAction.GetInstance().ProcessMessage(1604, new ByteBuffer(new byte[] { 99, 0 }));
        Assert.True(g.NeedShowWorldMap);
    }

    [Fact]
    public void BattleEndGathersTheResultsShowsTheReportAndLevelsTheCaptains()
    {
        Player p = EnterGame("cat");
        GuankaController g = G(p);
        BattleController b = B(p);
        Choose(101).OnBattle();
        Until(() => g.CurrentMapInfo == Stage(101));
        Assert.Same(Stage(101), g.CurShowMapInfo);
        // A GuidePanel present at battle end is gone by the time the report shows.
        new GameObject("Guide").AddComponent<GuidePanel>();
        // The win and the stars are recorded at once, before the server answers; the rest of the
        // result arrives with ExpNum.
        A.GuankaEnd(101, 2, 1);
        Assert.Equal((true, 2), (b.IsWin, Stage(101).StarNums));
        Until(() => b.ExpNum > 0);

        // One challenge is spent from 12. The report lists exp, each currency including zero ones,
        // then the first-win reward and the regular goods.
        Assert.Equal((11, GuankaState.PASS), (Stage(101).challengeNum, Stage(101).State));
        Assert.Equal(new Dictionary<ushort, int> { { 1001, 1 } }, b.firstRewardGoods);
        Assert.Equal(new[] { (T.GOLD, 100), (T.OIL, 0) }, b.Reward_Currency.Select(c => (c.type, c.restAmount)));
        Assert.Equal(new Dictionary<short, int> { { 1001, 2 } }, b.Goods);
        Assert.Equal((20, 10, 10), (b.ExpNum, b.CaptainPoint, g.captainExp));
        Until(() => Panel<BattleReportPanel>(Config.BattleReportPanel)?.rewardLabel.text == "Exp x20, Gold x100, Oil x0, Medal x1, Medal x2" && GuidePanel.GetInstance() == null);
        Assert.True(Panel<BattleReportPanel>(Config.BattleReportPanel).gameObject.activeSelf);

        Until(() => Captain(p, 1) != null && g.GetMapInfo(102) != null);
        // A 1-star win lifts captain 1 to level 2 with 20 exp. A 0-star end counts as a loss, yet
        // it adds 120 exp, keeps the better star count and brings no first-win reward, and the
        // last-level fields hold the state before.
        Win(p, 102, 1);
        Officer cap = Captain(p, 1);
        Assert.Equal(((byte)2, 20, (byte)1, 0, true), (cap.level, cap.currentExp, cap.lastLevel, cap.lastExp, cap.isUpgraded));
        Win(p, 102, 0);
        Assert.Equal(((byte)2, 140, (byte)2, 20, false), (cap.level, cap.currentExp, cap.lastLevel, cap.lastExp, cap.isUpgraded));
        Assert.Equal((1, false), (Stage(102).StarNums, b.IsWin));
        Assert.Empty(b.firstRewardGoods);
    }

    [Fact]
    public void SweepsBringOneResultARunWithoutZeroCurrenciesOnTheResultsPanel()
    {
        Player p = EnterGame("dot");
        GuankaController g = G(p);
        Win(p, 101, 3);
        Until(() => g.GetMapInfo(102) != null);
        GuankaMapPanel panel = Choose(101);
        // One sweep returns a single run numbered 1 that costs one challenge and adds one to the
        // sweep count. Its currency list leaves out zero amounts, unlike the battle's
        // Reward_Currency.
        panel.OnMopUpOnce();
        Until(() => g.MopUpFightList.Count == 1);
        MopUpFight run = g.MopUpFightList[0];
        Assert.Equal((1, 20), (run.fightNum, run.exp));
        Assert.Equal(new[] { (T.GOLD, 100) }, run.currencyList.Select(c => (c.type, c.restAmount)));
        Assert.Equal(new[] { (1001, 2) }, run.GetMopUpGoodsInfoList().Select(i => (i.goodId, i.goodCount)));
        Assert.Equal((10, 1), (Stage(101).challengeNum, g.CurrentSweepCount));
        Until(() => Panel<MopUpResultPanel>(Config.MopUpResultPanel)?.resultLabel.text == "1: Exp x20, Gold x100, Medal x2");

        // Ten sweeps replace the list with runs 1 to 10 and use up the remaining 10 challenges.
        panel.OnMopUpTen();
        Until(() => g.MopUpFightList.Count == 10);
        Assert.Equal(Enumerable.Range(1, 10), g.MopUpFightList.Select(f => f.fightNum));
        Assert.Equal((0, 11), (Stage(101).challengeNum, g.CurrentSweepCount));
    }

    [Fact]
    public void TheMapShowsTheStageShownAndStageInfoRefreshesIt()
    {
        Player p = EnterGame("eli");
        // The stage starts passed with no challenges left. Showing the map brings a stage-info
        // answer that restores 12/12, reopens the stage and sets the reset price to 0.
        Stage(101).challengeNum = 0;
        Stage(101).State = GuankaState.PASS;
        GuankaMapPanel panel = ShowMap();
        Until(() => panel.challengeLabel.text == "12/12");
        Assert.Equal("Pirates hold the harbour.\nDrive them out.", panel.desLabel.text);
        Assert.Equal((GuankaState.OPEN, 0), (Stage(101).State, Stage(101).reSetNeedDim));
    }

    [Fact]
    public void ResetRefillsTheChallengesFreeOnceThenOnlyForDiamonds()
    {
        Player p = EnterGame("fay");
        Win(p, 101, 3);
        Until(() => G(p).GetMapInfo(102) != null);
        GuankaMapPanel panel = Choose(101);
        // The first reset refills 12 challenges and sets the next price to 50, and the second
        // raises it to 100. The third is refused, so Sync finds the count and price unchanged.
        panel.OnReset();
        Until(() => Stage(101).reSetCount == 1);
        Assert.Equal((12, 50), (Stage(101).challengeNum, Stage(101).reSetNeedDim));

        panel.OnReset();
        Until(() => Stage(101).reSetCount == 2);
        Assert.Equal(100, Stage(101).reSetNeedDim);

        panel.OnReset();
        Sync(Stage(101));
        Assert.Equal((2, 100), (Stage(101).reSetCount, Stage(101).reSetNeedDim));
    }

    [Fact]
    public void LostBattleEndsItWithoutAResult()
    {
        Player p = EnterGame("gus");
        Choose(101).OnBattle();
        Until(() => G(p).CurrentMapInfo == Stage(101));
        // Once the fail request is sent, a later 3-star end is ignored, and challenges, state,
        // stars and exp stay as before the battle.
        A.ApplyGuankaFail(101);
        A.GuankaEnd(101, 3, 0);
        Sync(Stage(101));
        Assert.Equal((12, GuankaState.OPEN, 0, 0), (Stage(101).challengeNum, Stage(101).State, Stage(101).StarNums, B(p).ExpNum));
    }

    [Fact]
    public void SceneBoxesOpenOnceEarnedWithTheirOwnRewards()
    {
        Player p = EnterGame("hal");
        Win(p, 101, 3);
        GuankaSceneInfo scene = G(p).GetSceneInfo(1);
        GuankaMapPanel panel = ShowMap();
        // After a 3-star win, boxes 1 and 2 each pay their own reward. Box 3 and a second opening
        // of box 2 change neither the states nor the last tip.
        panel.OnOpenBox1();
        Until(() => scene.BoxStateList[0] == 2);
        Assert.Equal("Received Medal x1.", TipText);
        panel.OnOpenBox2();
        Until(() => scene.BoxStateList[1] == 2);
        Assert.Equal("Received Gold x500, Diamond x20.", TipText);

        panel.OnOpenBox3();
        panel.OnOpenBox2();
        Sync(Stage(101));
        Assert.Equal(new byte[] { 2, 2, 0 }, scene.BoxStateList);
        Assert.Equal("Received Gold x500, Diamond x20.", TipText);
    }

    [Fact]
    public void CatchingACaptainOrSailorAddsItShowsItAndReportsItInTheAmericaArea()
    {
        Player p = EnterGame("ivy");
        // Switching to the DraviTra Android channel makes catches and stage wins call
        // submitExtendData, checked in order: captain card, stage, then sailor card.
        AccountControl.Channel = ChannelType.Android_DraviTra;
        AndroidJavaObject.calls.Clear();
        Win(p, 101, 3);
        Until(() => Captain(p, 1) != null && G(p).GetMapInfo(102) != null);
        Assert.Equal(("Nelson", "Caught Nelson!"), (Captain(p, 1).officerInfo.name, TipText));
        // Catching this captain leaves the school's captain tip flag off.
        Assert.False(((SchoolHandler)p.GetHandler(HandlerType.School)).IsNeedShowCapTips);

        Win(p, 102, 3);
        Until(() => TipText == "Caught Bosun Li!");
        var reports = AndroidJavaObject.CallsTo("com.aly.ltjd.dravitra.DraviTraGameSDK").Where(c => c.method == "submitExtendData");
        Assert.Equal(new[] { "herocardA", "dungeonp1", "crewcardS" }, reports.Select(c => (string)c.args[0]));
        Assert.Equal(new object[] { "crewcardS", 1, 0, 401, 0, 1, 2, 0 }, reports.Last().args);
    }

    [Fact]
    public void NoteItemShowsTheStageTextWithLineBreaksAndAClickSelectsIt()
    {
        Player p = EnterGame("jon");
        Win(p, 101, 3);
        GuankaMapPanel panel = Choose(102);
        // The stage text keeps its line break in both the note item and the description label, and
        // the click makes 102 the shown stage with 5/5 challenges.
        Assert.Equal("The straits are blocked.\nBreak through.", Item(panel, 102).nodeLabel.text);
        Assert.Same(Stage(102), G(p).CurShowMapInfo);
        Assert.Equal(Item(panel, 102).nodeLabel.text, panel.desLabel.text);
        Until(() => panel.challengeLabel.text == "5/5");
    }
}
