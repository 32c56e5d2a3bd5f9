// Stand-in for the game's servers: recharge and VIP, from the game's own tables (Resources/Data:
// recharge.xml, and vip.xml, whose giftPrice and gift columns only the server reads).
// 2701 asks the role's diamonds and VIP: 2702, diamonds (Int32), VIP level (Byte), VIP exp (Int32);
// 2702 also comes unasked when a verified order is credited (Recharged, from pay/verify).
// 2703 asks where payments are reported: 2704, host (string) and port (UInt16).
// 2705 (Byte recharge type) takes the day's diamonds of a bought month card: 2702.
// 2707 asks the VIP gifts: 2708, count (Byte), then each gift's level (Byte), price (Int32), bought
// (Byte), reward count (Byte) and each reward's type (Byte), id (Int32) and count (Int32).
// 2709 (Byte level) buys a gift the role's VIP level allows with diamonds: 2708 and 2702.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Util;

public partial class GameServer
{
    class Vip
    {
        public byte Level;
        public int Exp;
        public readonly HashSet<byte> Gifts = new HashSet<byte>();
        public readonly Dictionary<int, (int days, int diamond, DateTime taken)> Cards = new Dictionary<int, (int, int, DateTime)>();
        public Conn Conn;   // the role's last connection that asked, for 2702 unasked
    }

    const int MonthCardDays = 30;
    readonly Dictionary<uint, Vip> vips = new Dictionary<uint, Vip>();
    readonly Dictionary<string, (int channel, int index)> orderItems = new Dictionary<string, (int, int)>();

    bool HandleRecharge(Conn c, Role p, ushort id, ByteBuffer b)
    {
        Vip v = VipOf(p);
        switch (id)
        {
            case 2701:
                break;
            case 2703:
                Send(c, 2704, W(w => { Str(w, "127.0.0.1"); w.Write((ushort)HttpPort); }));
                break;
            case 2705:
                byte type;
                b.ReadByte(out type);
                (int days, int diamond, DateTime taken) card;
                if (v.Cards.TryGetValue(type, out card) && card.days > 0 && card.taken != DateTime.UtcNow.Date)
                {
                    p.Diamond += card.diamond;
                    v.Cards[type] = (card.days - 1, card.diamond, DateTime.UtcNow.Date);
                }
                break;
            case 2707:
                Send(c, 2708, Gifts(v));
                break;
            case 2709:
                byte level;
                b.ReadByte(out level);
                XElement gift = Table("vip").FirstOrDefault(e => Int(e, "level") == level);
                if (gift == null || level > v.Level || v.Gifts.Contains(level) || p.Diamond < Int(gift, "giftPrice"))
                {
                    Log("2709: gift " + level + " refused to role " + p.Id);
                }
                else
                {
                    p.Diamond -= Int(gift, "giftPrice");
                    v.Gifts.Add(level);
                    foreach (int[] r in Rewards(gift)) if (r[0] == 1) AddCurrency(p, r[1], r[2]);
                }
                Send(c, 2708, Gifts(v));
                break;
            default:
                return false;
        }
        v.Conn = c;
        if (id != 2703 && id != 2707) Send(c, 2702, State(p, v));
        return true;
    }

    // Keeps what a new order (pay/order) is for: the recharge item of its index on its channel
    string Ordered(string order, NameValueCollection f)
    {
        int channel, index;
        int.TryParse(f["channel"], out channel);
        int.TryParse(f["index"], out index);
        if (order != string.Empty) orderItems[order] = (channel, index);
        return order;
    }

    /// <summary>Credits a verified order's recharge item: its diamonds and bonus, VIP exp, a month
    /// card's days; the role's client is told with 2702.</summary>
    void Recharged(Role p, string order)
    {
        (int channel, int index) o = orderItems[order];
        int rechargeType = o.index;
        XElement item = Table("recharge").FirstOrDefault(e => (string)e.Attribute("platform") == Store(o.channel) && Int(e, "rechargeType") == rechargeType);
        if (item == null)
        {
            Log("recharge: no item " + rechargeType + " for channel " + o.channel);
            return;
        }
        Vip v = VipOf(p);
        p.Diamond += Int(item, "diamond") + Int(item, "extraDim");
        if (Int(item, "type") == 2) v.Cards[rechargeType] = (MonthCardDays, Int(item, "dayDiamond"), DateTime.MinValue);
        v.Exp += Int(item, "diamond");
        foreach (XElement level in Table("vip").OrderBy(e => Int(e, "level")))
        {
            if (Int(level, "level") == v.Level + 1 && v.Exp >= Int(level, "needMoney"))
            {
                v.Exp -= Int(level, "needMoney");
                v.Level++;
            }
        }
        Log("recharge: role " + p.Id + " credited item " + rechargeType + ", " + p.Diamond + " diamonds, VIP " + v.Level);
        if (v.Conn != null) Send(v.Conn, 2702, State(p, v));
    }

    // The store each channel sells through, as the recharge table names it
    static string Store(int channel)
    {
        if (channel == 21 || channel == 22) return "GooglePlay";
        if (channel == 19 || channel == 20) return "DraviTra";
        return channel > 1000 ? "Russian" : "China";
    }

    Vip VipOf(Role p)
    {
        Vip v;
        if (!vips.TryGetValue(p.Id, out v)) vips[p.Id] = v = new Vip();
        return v;
    }

    static byte[] State(Role p, Vip v)
    {
        return W(w => { w.Write(p.Diamond); w.Write(v.Level); w.Write(v.Exp); });
    }

    static byte[] Gifts(Vip v)
    {
        XElement[] levels = Table("vip").Where(e => e.Attribute("giftPrice") != null).ToArray();
        return W(w =>
        {
            w.Write((byte)levels.Length);
            foreach (XElement e in levels)
            {
                List<int[]> rewards = Rewards(e);
                w.Write((byte)Int(e, "level"));
                w.Write(Int(e, "giftPrice"));
                w.Write((byte)(v.Gifts.Contains((byte)Int(e, "level")) ? 1 : 0));
                w.Write((byte)rewards.Count);
                foreach (int[] r in rewards) { w.Write((byte)r[0]); w.Write(r[1]); w.Write(r[2]); }
            }
        });
    }

    // "type:id:count;..."; type 1 is a currency by its type id
    static List<int[]> Rewards(XElement level)
    {
        return ((string)level.Attribute("gift") ?? string.Empty).Split(';', StringSplitOptions.RemoveEmptyEntries)
            .Select(r => r.Split(':').Select(int.Parse).ToArray()).ToList();
    }

    static void AddCurrency(Role p, int type, int count)
    {
        switch (type)
        {
            case 1: p.Diamond += count; break;
            case 2: p.Gold += count; break;
            default: Log("currency " + type + " not kept"); break;
        }
    }

    static int Int(XElement e, string attribute)
    {
        return (int?)e.Attribute(attribute) ?? 0;
    }
}
