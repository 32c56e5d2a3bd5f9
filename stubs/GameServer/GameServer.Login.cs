// Stand-in for the game's servers: the login server's interfaces beside the logins, for the
// recharge orders of SJSdk, the Tencent payment token and the announcement.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using LitJson;

public partial class GameServer
{
    readonly Dictionary<uint, string> orders = new Dictionary<uint, string>();          // role id: its open order
    readonly Dictionary<uint, string> tencentPlatforms = new Dictionary<uint, string>(); // role id: Tencent platform
    uint nextOrder = 1;

    /// <summary>The text "announce" answers; empty for none.</summary>
    public string Announcement = string.Empty;

    string LoginAreaReply(string path, NameValueCollection f)
    {
        switch (path)
        {
            case "pay/order": return Ordered(NewOrder(f["roleId"], f["logicId"]), f);
            case "pay/verify": return Verify(f);
            case "tencent/token": return TencentToken(f["udid"], f["roleId"], f["platform"]);
            case "announce": return Announcement;
        }
        return null;
    }

    Role RoleById(string roleId, int server = 0)
    {
        uint id;
        if (!uint.TryParse(roleId, out id)) return null;
        return roles.Where(r => r.Value.Id == id && (server == 0 || r.Key.server == server)).Select(r => r.Value).FirstOrDefault();
    }

    // The new order id, which replaces the role's open order; empty for an unknown role
    string NewOrder(string roleId, string logicId)
    {
        int server;
        int.TryParse(logicId, out server);
        Role p = RoleById(roleId, server);
        if (p == null) return string.Empty;
        return orders[p.Id] = "order" + nextOrder++;
    }

    // 1 when the receipt names the role's open order and the store's purchase says paid
    // (purchaseState 0) with a signature; the order is then closed. 0 otherwise.
    string Verify(NameValueCollection f)
    {
        Role p = RoleById(f["roleId"]);
        string open;
        if (p == null || !orders.TryGetValue(p.Id, out open) || open != f["orderId"] || string.IsNullOrEmpty(f["signature"])) return "0";
        JsonData purchase;
        try { purchase = JsonMapper.ToObject(f["purchase"] ?? string.Empty); }
        catch (Exception) { return "0"; }
        if (!purchase.IsObject || !purchase.ContainsKey("purchaseState") || purchase["purchaseState"].ToString() != "0") return "0";
        orders.Remove(p.Id);
        Recharged(p, open);
        return "1";
    }

    // 1 when the role belongs to the account; its Tencent platform is kept for the payments
    string TencentToken(string udid, string roleId, string platform)
    {
        Role p = RoleById(roleId);
        if (p == null || p.Account.ToString() != udid) return "0";
        tencentPlatforms[p.Id] = platform;
        return "1";
    }
}
