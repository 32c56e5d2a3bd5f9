// Stand-in for the game's servers: the game server on TCP. Each message both ways is a UInt16
// length of the rest, a UInt16 id and a little-endian body; replies have the layout that
// PlayerAction's readers read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Util;

public partial class GameServer
{
    class Role
    {
        public uint Id, Account;
        public string Name;
        public byte Level = 1, Team, Icon = 1, Rank;
        public ushort Ship = 101;   // the template of its one ship, ship 1
        // a new role's stock
        public int Exp, Feat, Diamond = 100, Gold = 5000, Iron = 2000, Oil = 1500, ColorMetal, PartsSpare, Score, Prestige,
            PvpPoint, GuildPoint, CaptainPoint, FriendPoint, SailorSoul;
        public short Energy = 60, Fuel = 30;
        public long LastTime;   // last entry, Unix seconds
    }

    // What a connection knows once 1105 or 1107 has named its account and server
    class Conn
    {
        public NetworkStream Stream;
        public uint Account;
        public int Server;
    }

    readonly Dictionary<(int server, uint account), Role> roles = new Dictionary<(int server, uint account), Role>();
    readonly List<TcpClient> clients = new List<TcpClient>();
    readonly List<Conn> conns = new List<Conn>();   // one a connection, to find a player's
    uint nextRole = 1;

    /// <summary>The level cap (1120) and the function shield states by type (1126).</summary>
    public byte LevelCap = 60;
    public readonly Dictionary<byte, byte> FunctionShields = new Dictionary<byte, byte>();

    void AcceptTcp()
    {
        for (;;)
        {
            TcpClient c;
            try { c = tcp.AcceptTcpClient(); }
            catch (Exception) { return; }
            lock (gate) clients.Add(c);
            new Thread(() => Serve(c)) { IsBackground = true }.Start();
        }
    }

    void Serve(TcpClient client)
    {
        Conn conn = new Conn { Stream = client.GetStream() };
        lock (gate) conns.Add(conn);
        BinaryReader r = new BinaryReader(conn.Stream);
        try
        {
            for (bool open = true; open; )
            {
                int length = r.ReadUInt16();
                ushort id = r.ReadUInt16();
                ByteBuffer body = new ByteBuffer(r.ReadBytes(length - 2));
                lock (gate) open = Handle(conn, id, body);
            }
        }
        catch (Exception e) { if (!(e is IOException || e is ObjectDisposedException)) Log("connection: " + e.Message); }
        lock (gate) clients.Remove(client);
        lock (gate) conns.Remove(conn);
        client.Close();
    }

    bool Handle(Conn c, ushort id, ByteBuffer b)
    {
        Role p;
        if (id == 1105 || id == 1107)
        {
            // account id, mess, (1107: actor name,) channel, server id, then what 1105/1107 add
            uint account;
            string mess, name = null;
            int channel, server;
            b.ReadUInt32(out account);
            b.ReadStringByInt16(out mess);
            if (id == 1107) b.ReadStringByInt16(out name);
            b.ReadInt32(out channel);
            b.ReadInt32(out server);
            Account a;
            if (!accounts.TryGetValue(account, out a) || mess == string.Empty || a.Mess != mess)
            {
                Log(id + ": no session for account " + account + ", closing");
                return false;
            }
            c.Account = account;
            c.Server = server;
            if (id == 1105 && RussianChannels.Contains(channel))
            {
                byte gm;
                b.ReadByte(out gm);
                b.ReadStringByInt16(out a.Device);
            }
            roles.TryGetValue((server, account), out p);
            if (id == 1105)
            {
                Send(c, 1106, W(w => w.Write(p == null ? 1u : 0u)));   // 1: no role yet
                if (p != null)
                {
                    Send(c, 10000, W(w =>
                    {
                        w.Write((byte)5);
                        w.Write((ushort)1102); w.Write(Snapshot(p));
                        w.Write((ushort)1120); w.Write(LevelCap);
                        w.Write((ushort)1126); w.Write(Shields());
                        w.Write((ushort)1602); w.Write(CampaignState(p));
                        w.Write((ushort)1402); w.Write((ushort)1); w.Write(1); w.Write(p.Ship);   // its ships: count, then id and template
                    }));
                    p.LastTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                }
            }
            else
            {
                bool made = p == null && !string.IsNullOrWhiteSpace(name) && !NameTaken(server, name);
                if (made) roles[(server, account)] = new Role { Id = nextRole++, Account = account, Name = name, LastTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
                Send(c, 1108, W(w => w.Write(made ? 1u : 0u)));
            }
            return true;
        }
        if (!roles.TryGetValue((c.Server, c.Account), out p))
        {
            Log(id + ": no player on this connection, ignored");
            return true;
        }
        switch (id)
        {
            case 1111:
                string newName;
                b.ReadStringByInt16(out newName);
                if (string.IsNullOrWhiteSpace(newName) || NameTaken(c.Server, newName)) Log("1111: name refused: " + newName);
                else Send(c, 1112, W(w => Str(w, p.Name = newName)));
                break;
            case 1115: b.ReadByte(out p.Team); Send(c, 1116, new[] { p.Team }); break;
            case 1117: b.ReadByte(out p.Icon); Send(c, 1118, new[] { p.Icon }); break;
            case 1119: Send(c, 1120, new[] { LevelCap }); break;
            case 1123:
                roles.Remove((c.Server, c.Account));
                Send(c, 1124, new byte[] { 1 });
                break;
            case 1125: Send(c, 1126, Shields()); break;
            case 1129: Send(c, 1130, new[] { p.Rank }); break;
            default: if (!HandleArea(c, p, id, b)) Log(id + ": not handled, ignored"); break;
        }
        return true;
    }

    bool NameTaken(int server, string name)
    {
        return roles.Any(r => r.Key.server == server && r.Value.Name == name);
    }

    // 1102, in OnApplyPlayer's order
    static byte[] Snapshot(Role p)
    {
        return W(w =>
        {
            w.Write(p.Id); Str(w, p.Name); w.Write((int)p.Account); w.Write(p.Exp); w.Write(p.Level);
            w.Write(p.Feat); w.Write(p.LastTime); w.Write(p.Team);
            w.Write((ushort)0);   // battlefield id
            foreach (int v in new[] { p.Diamond, p.Gold, p.Iron, p.Oil, p.ColorMetal, p.PartsSpare, p.Score }) w.Write(v);
            w.Write(p.Energy);
            w.Write((short)0);    // defend speed
            w.Write(p.Fuel); w.Write(p.Prestige);
            w.Write(0); w.Write(0);   // mine diamond, mine equip
            w.Write(p.Icon);
            foreach (int v in new[] { p.PvpPoint, p.GuildPoint, p.CaptainPoint, p.FriendPoint, p.SailorSoul }) w.Write(v);
        });
    }

    // 1126: count, then type and state of each
    byte[] Shields()
    {
        return W(w =>
        {
            w.Write((byte)FunctionShields.Count);
            foreach (KeyValuePair<byte, byte> s in FunctionShields) { w.Write(s.Key); w.Write(s.Value); }
        });
    }

    static void Send(Conn c, ushort id, byte[] body)
    {
        byte[] frame = W(w => { w.Write((ushort)(body.Length + 2)); w.Write(id); w.Write(body); });
        c.Stream.Write(frame, 0, frame.Length);
    }

    static byte[] W(Action<BinaryWriter> write)
    {
        MemoryStream m = new MemoryStream();
        using (BinaryWriter w = new BinaryWriter(m)) write(w);
        return m.ToArray();
    }

    static void Str(BinaryWriter w, string s)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(s ?? string.Empty);
        w.Write((short)bytes.Length);
        w.Write(bytes);
    }
}
