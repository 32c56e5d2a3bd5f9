// Stand-in for the game's servers: the campaign's requests. It reads the stage and scene tables
// the game ships (Resources/Data/guanka and guankaScene), with the attributes only a server uses
// (a stage's scene, exp, gold, oil, first-win goods, drops, reset price and the captain (5) or
// sailor (6) caught on its first win; the stars each scene box needs), and keeps each role's
// state: a new role has the first stage and its scene open. 1602 goes out in the login bundle.
// A battle started by 1607 ends with 1609 (won: a challenge spent, stars kept at their best; the
// first win catches with 1622, opens the next stage with 1606 and its scene with 1604 before it)
// or 1617 (lost, no reply). A passed stage sweeps (1613) as often as asked while challenges are
// left. The first reset (1615) is free, each one after costs resetDim diamonds more. A box
// (1619) opens once the scene's stars reach its need. Captains caught earn the stage's practice
// as exp in later wins, level x CaptainLevelExp to the next level.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Util;

public partial class GameServer
{
    public int CaptainLevelExp = 100;

    class Stage
    {
        public short Id, Scene;
        public int Level, MaxChallenges, Practice, Exp, Gold, Oil, ResetDim, CatchType, CatchInfo;
        public string FirstGoods, Drop;
    }

    class StageState { public ushort Challenges; public byte State, Stars, Resets; }

    class SceneState { public byte State; public byte[] Boxes = new byte[3]; }

    class Captain { public int Id, Exp; public byte Level = 1; }

    class Campaign
    {
        public SortedDictionary<short, SceneState> Scenes = new SortedDictionary<short, SceneState>();
        public SortedDictionary<short, StageState> Stages = new SortedDictionary<short, StageState>();
        public ushort Sweeps;
        public short Battle;
        public List<Captain> Captains = new List<Captain>();
    }

    const byte Open = (byte)GuankaState.OPEN, Pass = (byte)GuankaState.PASS;
    readonly Dictionary<uint, Campaign> campaigns = new Dictionary<uint, Campaign>();
    List<Stage> stages;
    Dictionary<short, XElement> scenes;
    int nextCatch = 1;

    bool HandleGuanka(Conn c, Role p, ushort id, ByteBuffer b)
    {
        if (id / 100 != 16) return false;
        Campaign g = CampaignOf(p);
        short stageId;
        b.ReadInt16(out stageId);
        Stage row = stages.FirstOrDefault(s => s.Id == stageId);
        StageState s;
        g.Stages.TryGetValue(stageId, out s);
        switch (id)
        {
            case 1607:
                if (s == null || s.Challenges == 0) { Log("1607: stage " + stageId + " can't be fought"); break; }
                g.Battle = stageId;
                Send(c, 1608, W(w => w.Write((ushort)stageId)));
                break;
            case 1609:
                byte score;
                b.ReadByte(out score);
                if (g.Battle != stageId) { Log("1609: no battle on stage " + stageId); break; }
                g.Battle = 0;
                bool first = s.State != Pass;
                s.State = Pass;
                s.Stars = Math.Max(s.Stars, score);
                s.Challenges--;
                EarnBoxes(g, row.Scene);
                foreach (Captain cap in g.Captains)
                {
                    cap.Exp += row.Practice;
                    while (cap.Exp >= cap.Level * CaptainLevelExp) { cap.Exp -= cap.Level * CaptainLevelExp; cap.Level++; }
                }
                Send(c, 1610, W(w =>
                {
                    w.Write(stageId); w.Write(s.Challenges);
                    Goods(w, first ? row.FirstGoods : null);
                    Win(w, p, row);
                    w.Write(row.Practice);
                    w.Write((byte)g.Captains.Count);
                    foreach (Captain cap in g.Captains) { w.Write(cap.Id); w.Write(cap.Level); w.Write(cap.Exp); }
                }));
                if (first) FirstWin(c, g, row);
                break;
            case 1611:
                if (row == null) { Log("1611: no stage " + stageId); break; }
                StageState info = s ?? new StageState();
                Send(c, 1612, W(w =>
                {
                    w.Write(stageId); w.Write((short)info.Challenges); w.Write(info.State); w.Write(info.Stars); w.Write(info.Resets);
                    w.Write((short)(row.ResetDim * info.Resets));
                }));
                break;
            case 1613:
                byte times;
                b.ReadByte(out times);
                int runs = s == null || s.State != Pass ? 0 : Math.Min(times, s.Challenges);
                if (runs == 0) { Log("1613: stage " + stageId + " can't be swept"); break; }
                s.Challenges -= (ushort)runs;
                g.Sweeps += (ushort)runs;
                Send(c, 1614, W(w =>
                {
                    w.Write((ushort)stageId); w.Write(s.Challenges); w.Write(g.Sweeps); w.Write((byte)runs);
                    for (int i = 0; i < runs; i++) Win(w, p, row);
                }));
                break;
            case 1615:
                if (s == null || p.Diamond < row.ResetDim * s.Resets) { Log("1615: stage " + stageId + " can't be reset"); break; }
                p.Diamond -= row.ResetDim * s.Resets;
                s.Resets++;
                s.Challenges = (ushort)row.MaxChallenges;
                Send(c, 1616, W(w => { w.Write(stageId); w.Write(s.Resets); w.Write((short)(row.ResetDim * s.Resets)); }));
                break;
            case 1617:
                if (g.Battle == stageId) g.Battle = 0;
                Log("1617: role " + p.Id + " lost on stage " + stageId);
                break;
            case 1619:
                byte pos;
                b.ReadByte(out pos);
                SceneState scene;
                if (!g.Scenes.TryGetValue(stageId, out scene) || pos < 1 || pos > 3 || scene.Boxes[pos - 1] != 1) { Log("1619: box " + pos + " of scene " + stageId + " is shut"); break; }
                scene.Boxes[pos - 1] = 2;
                foreach (int[] reward in Parts((string)scenes[stageId].Attribute(new[] { "first", "second", "third" }[pos - 1])))
                {
                    if (reward[0] == 1) Grant(p, reward[1], reward[2]);
                }
                Send(c, 1620, W(w => { w.Write((ushort)stageId); w.Write(pos); }));
                break;
            default:
                return false;
        }
        return true;
    }

    // 1602, in OnApplyGuanka's order
    byte[] CampaignState(Role p)
    {
        Campaign g = CampaignOf(p);
        return W(w =>
        {
            w.Write((short)0);   // sweep time
            w.Write((short)g.Sweeps);
            w.Write((byte)g.Scenes.Count);
            foreach (KeyValuePair<short, SceneState> sc in g.Scenes) { w.Write(sc.Key); w.Write(sc.Value.State); w.Write(sc.Value.Boxes); }
            w.Write((short)g.Stages.Count);
            foreach (KeyValuePair<short, StageState> s in g.Stages)
            {
                w.Write(s.Key); w.Write(s.Value.Challenges); w.Write(s.Value.State); w.Write(s.Value.Stars); w.Write(s.Value.Resets);
            }
        });
    }

    Campaign CampaignOf(Role p)
    {
        Campaign g;
        if (campaigns.TryGetValue(p.Id, out g)) return g;
        if (stages == null)
        {
            stages = Table("guanka").Select(e => new Stage
            {
                Id = (short)e.Attribute("id"), Scene = (short)e.Attribute("sceneId"), Level = (int)e.Attribute("level"),
                MaxChallenges = (int)e.Attribute("challengeMaxNum"), Practice = (int)e.Attribute("winPractice"),
                Exp = (int)e.Attribute("exp"), Gold = (int)e.Attribute("gold"), Oil = (int)e.Attribute("oil"),
                ResetDim = (int)e.Attribute("resetDim"), CatchType = (int?)e.Attribute("catchType") ?? 0,
                CatchInfo = (int?)e.Attribute("catchInfo") ?? 0, FirstGoods = (string)e.Attribute("firstGoods"), Drop = (string)e.Attribute("drop"),
            }).OrderBy(s => s.Level).ToList();
            scenes = Table("guankaScene").ToDictionary(e => (short)e.Attribute("id"));
        }
        campaigns[p.Id] = g = new Campaign();
        foreach (short id in scenes.Keys) g.Scenes[id] = new SceneState();
        Stage firstStage = stages[0];
        g.Scenes[firstStage.Scene].State = Open;
        g.Stages[firstStage.Id] = new StageState { State = Open, Challenges = (ushort)firstStage.MaxChallenges };
        return g;
    }

    static IEnumerable<XElement> Table(string name)
    {
        return XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Data", name + ".xml")).Root.Elements();
    }

    // "a:b:c$a:b:c" as number lists
    static IEnumerable<int[]> Parts(string list)
    {
        return string.IsNullOrEmpty(list) ? new int[0][] : list.Split('$').Select(part => part.Split(':').Select(int.Parse).ToArray());
    }

    // count, then UInt16 id and count of each
    static void Goods(BinaryWriter w, string list)
    {
        int[][] goods = Parts(list).ToArray();
        w.Write((byte)goods.Length);
        foreach (int[] item in goods) { w.Write((ushort)item[0]); w.Write((ushort)item[1]); }
    }

    // What a win or a sweep run brings: exp, then gold and oil (zero ones too), then the drops
    void Win(BinaryWriter w, Role p, Stage row)
    {
        w.Write(row.Exp);
        w.Write((byte)2);
        w.Write((byte)Currency.CURRENCY_TYPE.GOLD); w.Write(row.Gold);
        w.Write((byte)Currency.CURRENCY_TYPE.OIL); w.Write(row.Oil);
        Goods(w, row.Drop);
        p.Exp += row.Exp;
        p.Gold += row.Gold;
        p.Oil += row.Oil;
    }

    static void Grant(Role p, int currency, int amount)
    {
        switch ((Currency.CURRENCY_TYPE)currency)
        {
            case Currency.CURRENCY_TYPE.DIAMOND: p.Diamond += amount; break;
            case Currency.CURRENCY_TYPE.GOLD: p.Gold += amount; break;
            case Currency.CURRENCY_TYPE.OIL: p.Oil += amount; break;
        }
    }

    // A box of the scene is earned once the scene's stars reach its need
    void EarnBoxes(Campaign g, short sceneId)
    {
        int stars = g.Stages.Where(s => stages.First(row => row.Id == s.Key).Scene == sceneId).Sum(s => s.Value.Stars);
        int[] need = ((string)scenes[sceneId].Attribute("boxStars")).Split('$').Select(int.Parse).ToArray();
        SceneState scene = g.Scenes[sceneId];
        for (int i = 0; i < 3; i++)
        {
            if (scene.Boxes[i] == 0 && stars >= need[i]) scene.Boxes[i] = 1;
        }
    }

    // The first win catches the stage's captain or sailor and opens the next stage and its scene
    void FirstWin(Conn c, Campaign g, Stage row)
    {
        if (row.CatchType != 0)
        {
            int caught = nextCatch++;
            if (row.CatchType == 5) g.Captains.Add(new Captain { Id = caught });
            Send(c, 1622, W(w => { w.Write((byte)row.CatchType); w.Write(caught); w.Write((ushort)row.CatchInfo); }));
        }
        Stage next = stages.FirstOrDefault(s => s.Level == row.Level + 1);
        if (next == null || g.Stages.ContainsKey(next.Id)) return;
        if (g.Scenes[next.Scene].State == 0)
        {
            g.Scenes[next.Scene].State = Open;
            Send(c, 1604, W(w => w.Write(next.Scene)));
        }
        g.Stages[next.Id] = new StageState { State = Open, Challenges = (ushort)next.MaxChallenges };
        Send(c, 1606, W(w => w.Write(next.Id)));
    }
}
