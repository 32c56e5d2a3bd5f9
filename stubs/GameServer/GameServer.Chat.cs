// Stand-in for the game's servers: chat. It relays what players send in the layouts ChatAction
// reads: world chat and roll notices to every player on the server, a whisper to its target and
// back, guild and team chat to their members; it answers a view request with the player's details
// and a duel request with the opponent's fleet, a robot's if the id is no player's.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Util;

public partial class GameServer
{
    // Every player's fleet: warship templates, the first the flagship; a robot's comes with captains
    static readonly ushort[] PlayerFleet = { 101, 102 };
    static readonly ushort[] RobotFleet = { 201, 202 };

    readonly Dictionary<uint, string> guilds = new Dictionary<uint, string>();   // role id -> guild name

    /// <summary>The world messages sent: role id, text, and the stock phrase flag.</summary>
    public readonly List<(uint role, string text, byte phrase)> WorldChat = new List<(uint, string, byte)>();

    bool HandleChat(Conn c, Role p, ushort id, ByteBuffer b)
    {
        string text = null;
        int to = 0;
        if (id == 2501 || id == 2515 || id == 2517) b.ReadInt32(out to);
        if (id == 2501 || id == 2503 || id == 2505 || id == 2507 || id == 2511) b.ReadStringByInt16(out text);
        Role target = roles.Values.FirstOrDefault(r => r.Id == (uint)to);
        switch (id)
        {
            case 2501:
                if (target == null) { Log("2501: no player " + to); break; }
                foreach (Conn k in ConnsOf(target.Id)) SendTo(k, 2502, Whisper(0, p, text, p.Icon));
                SendTo(c, 2502, Whisper(1, target, text, p.Icon));
                break;
            case 2503:
                byte phrase;
                b.ReadByte(out phrase);
                WorldChat.Add((p.Id, text, phrase));
                foreach (Conn k in Players(c.Server)) SendTo(k, 2504, Said(p, text));
                break;
            case 2505:
                string guild;
                if (!guilds.TryGetValue(p.Id, out guild)) { Log("2505: " + p.Name + " has no guild"); break; }
                foreach (Conn k in Players(c.Server).Where(k => guilds.TryGetValue(RoleOf(k).Id, out string g) && g == guild)) SendTo(k, 2506, Said(p, text));
                break;
            case 2507:
                foreach (Conn k in Players(c.Server).Where(k => RoleOf(k).Team == p.Team))
                    SendTo(k, 2508, W(w => { w.Write((byte)1); w.Write(p.Team); w.Write((int)p.Id); Str(w, p.Name); Str(w, text); w.Write(p.Icon); }));
                break;
            case 2511:
                foreach (Conn k in Players(c.Server)) SendTo(k, 2512, W(w => Str(w, text)));
                break;
            case 2515:
                if (target == null) { Log("2515: no player " + to); break; }
                Send(c, 2516, W(w =>
                {
                    w.Write((int)target.Id); Str(w, target.Name); w.Write(target.Level); w.Write(target.Icon);
                    w.Write(PlayerFleet.Length * target.Level * 100);   // a ship counts 100 a level
                    Str(w, guilds.TryGetValue(target.Id, out string name) ? name : string.Empty);
                    w.Write(VipOf(target).Level);
                }));
                break;
            case 2517:
                Send(c, 2518, W(w =>
                {
                    w.Write(target == null ? (byte)1 : (byte)0);
                    ushort[] fleet = target == null ? RobotFleet : PlayerFleet;
                    w.Write((byte)fleet.Length);
                    foreach (ushort ship in fleet) { w.Write(ship); if (target != null) w.Write((ushort)0); }   // no captain
                    if (target != null) { w.Write(target.Id); Str(w, target.Name); w.Write(target.Level); w.Write(target.Icon); }
                }));
                break;
            default:
                return false;
        }
        return true;
    }

    /// <summary>Puts the player in the guild, made by its name; false if there is no such player.</summary>
    public bool JoinGuild(string roleName, string guild)
    {
        lock (gate)
        {
            Role p = roles.Values.FirstOrDefault(r => r.Name == roleName);
            if (p != null) guilds[p.Id] = guild;
            return p != null;
        }
    }

    /// <summary>Tells every player a duel's result: the tip template filled with the two names.</summary>
    public void Broadcast(int template, string winner, string loser)
    {
        lock (gate)
        {
            Role winnerRole = roles.Values.FirstOrDefault(r => r.Name == winner), loserRole = roles.Values.FirstOrDefault(r => r.Name == loser);
            byte[] body = W(w => { w.Write(template); w.Write((int)(winnerRole?.Id ?? 0)); Str(w, winner); w.Write((int)(loserRole?.Id ?? 0)); Str(w, loser); });
            foreach (Conn k in conns.Where(k => RoleOf(k) != null)) SendTo(k, 2510, body);
        }
    }

    /// <summary>Sends the guild's members a report of its guild war.</summary>
    public void ReportGuildWar(string guild, string report)
    {
        lock (gate)
            foreach (Conn k in conns.Where(k => RoleOf(k) != null && guilds.TryGetValue(RoleOf(k).Id, out string g) && g == guild))
                SendTo(k, 2514, W(w => Str(w, report)));
    }

    Role RoleOf(Conn k)
    {
        Role r;
        roles.TryGetValue((k.Server, k.Account), out r);
        return r;
    }

    // The connections of the players on a server
    IEnumerable<Conn> Players(int server)
    {
        return conns.Where(k => k.Server == server && RoleOf(k) != null).ToList();
    }

    // The connection of a player
    IEnumerable<Conn> ConnsOf(uint role)
    {
        return conns.Where(k => RoleOf(k)?.Id == role).ToList();
    }

    // 2502: 0 to the target from the sender, 1 back to the sender naming the target
    static byte[] Whisper(byte back, Role named, string text, byte icon)
    {
        return W(w => { w.Write(back); w.Write((int)named.Id); Str(w, named.Name); w.Write((byte)0); Str(w, text); w.Write(icon); });
    }

    // 2504, 2506: who said it, the text, icon and VIP level
    byte[] Said(Role p, string text)
    {
        return W(w => { w.Write((int)p.Id); Str(w, p.Name); Str(w, text); w.Write(p.Icon); w.Write(VipOf(p).Level); });
    }

    // A player who has gone is skipped
    static void SendTo(Conn k, ushort id, byte[] body)
    {
        try { Send(k, id, body); }
        catch (IOException) { }
        catch (System.ObjectDisposedException) { }
    }
}
