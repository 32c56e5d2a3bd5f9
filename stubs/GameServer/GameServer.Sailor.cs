// Stand-in for the game's servers: the sailors' requests. Each role's sailors are kept here; a
// new role gets NewPlayerSailors when it first asks for its list (1901, answered by 1902), those
// with ship 1 serving on its one ship.
// Dismissing (1903/1904) takes out the role's free sailors among those asked and gives
// SoulsPerQuality sailor souls per quality point of each; 1905/1906 tell what one would give.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Util;

public partial class GameServer
{
    class Sailor
    {
        public int Id, Ship;
        public ushort Info;
        public byte Level = 1;
    }

    /// <summary>The kinds (and ships, 0 for none) of the sailors a new role gets.</summary>
    public readonly List<(ushort info, int ship)> NewPlayerSailors = new List<(ushort info, int ship)>
        { (1, 0), (2, 0), (5, 0), (6, 0), (3, 1), (3, 1), (7, 1), (3, 0), (3, 0), (4, 0) };
    public int SoulsPerQuality = 10;
    const int SailorSoulType = (int)Currency.CURRENCY_TYPE.SailorSoul;
    readonly Dictionary<uint, List<Sailor>> sailors = new Dictionary<uint, List<Sailor>>();
    int nextSailor = 1;
    Dictionary<int, int> sailorQuality;

    bool HandleSailor(Conn c, Role p, ushort id, ByteBuffer b)
    {
        List<Sailor> own = Sailors(p);
        switch (id)
        {
            case 1901:
                Send(c, 1902, W(w =>
                {
                    w.Write((ushort)own.Count);
                    foreach (Sailor s in own) { w.Write(s.Id); w.Write(s.Info); w.Write(s.Level); w.Write(s.Ship); }
                }));
                return true;
            case 1903:
                ushort count;
                b.ReadUInt16(out count);
                List<Sailor> gone = new List<Sailor>();
                for (int i = 0; i < count; i++)
                {
                    int sid;
                    b.ReadInt32(out sid);
                    Sailor s = own.Find(x => x.Id == sid && x.Ship == 0);
                    if (s != null && !gone.Contains(s)) gone.Add(s);
                }
                own.RemoveAll(gone.Contains);
                int souls = gone.Sum(Souls);
                p.SailorSoul += souls;
                Log("1903: role " + p.Id + " dismisses " + gone.Count + " of " + count + " sailors for " + souls + " souls");
                Send(c, 1904, W(w =>
                {
                    w.Write((ushort)gone.Count);
                    foreach (Sailor s in gone) w.Write(s.Id);
                    Rewards(w, souls);
                }));
                return true;
            case 1905:
                int one;
                b.ReadInt32(out one);
                Sailor asked = own.Find(x => x.Id == one);
                Send(c, 1906, W(w => { w.Write(one); Rewards(w, asked == null ? 0 : Souls(asked)); }));
                return true;
        }
        return false;
    }

    List<Sailor> Sailors(Role p)
    {
        List<Sailor> own;
        if (!sailors.TryGetValue(p.Id, out own))
        {
            sailors[p.Id] = own = NewPlayerSailors.Select(n => new Sailor { Id = nextSailor++, Info = n.info, Ship = n.ship }).ToList();
        }
        return own;
    }

    // the kinds' qualities, from the game's sailor table
    int Souls(Sailor s)
    {
        if (sailorQuality == null)
        {
            string table = File.ReadAllText(Path.Combine(UnityEngine.Resources.root, "Data/sailor.xml"));
            sailorQuality = XDocument.Parse(table).Root.Elements().ToDictionary(e => (int)e.Attribute("id"), e => (int)e.Attribute("quality"));
        }
        return SoulsPerQuality * sailorQuality[s.Info];
    }

    // count, then type 1 (a currency), the currency type and the amount; none for no souls
    static void Rewards(BinaryWriter w, int souls)
    {
        w.Write((byte)(souls > 0 ? 1 : 0));
        if (souls > 0) { w.Write((byte)1); w.Write(SailorSoulType); w.Write(souls); }
    }

    /// <summary>How many sailors the role has on the server.</summary>
    public int SailorCount(uint roleId)
    {
        lock (gate)
        {
            List<Sailor> own;
            return sailors.TryGetValue(roleId, out own) ? own.Count : 0;
        }
    }
}
