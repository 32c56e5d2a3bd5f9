// Stand-in for the game's servers: the login server (HTTP, the Config.*Interface paths) and the
// game server (TCP, GameServer.Game.cs) on 127.0.0.1, answering from an in-memory state.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public partial class GameServer
{
    class Account
    {
        public uint Id;
        public string Name, Password, Token, Mess = string.Empty, Device;   // Device: the Russian 1105's device id
        public bool Locked, Examine;
        public NameValueCollection Profile = new NameValueCollection();   // sex, district, city
        public List<int> Bound = new List<int>();   // channels bound to the account, reply field 8
    }

    // Logic servers in list order: id, name, status2 (0 not open, 1 hot, 2 new, 3 recommended)
    static readonly (int id, string name, int status)[] Servers = { (3, "Arctic", 0), (1, "Atlantic", 3), (2, "Pacific", 2) };
    // Channel login interfaces, and the form fields naming the channel's user, first found wins
    static readonly string[] ChannelLogins = { "huawei/login", "oppo/login", "360/login", "bd/login", "mi/login",
        "vivo/login", "efun/login", "youlong/login", "kuaiyong/login", "m4399/login", "kugou/login", "tencent/login",
        "uc/login", "cyrevo/login", "facebook/login", "moyouyou/login", "vk/login", "ucube/login", "sj/facebook" };
    static readonly string[] UserFields = { "userId", "uid", "openId", "ssoid", "un", "username", "accessToken", "access_token", "token", "sid" };
    static readonly string[] SecretFields = { "token", "session", "authtoken", "accessToken", "access_token", "sid", "signature", "state" };
    const int UcubeChannel = (int)ChannelType.Android_Ucube;
    // The only channel that is given Huawei's float key
    static readonly string HuaweiChannel = ((int)ChannelType.Android_Huawei).ToString();
    // The Russian channels, whose 1105 carries the analytics device id after the GM flag
    static readonly int[] RussianChannels = { (int)ChannelType.Android_RusChengYou, (int)ChannelType.Android_FaceBook, (int)ChannelType.Android_VK, (int)ChannelType.Android_Ucube };
    // The America channels, whose Facebook login reads the bound flag and the bound token
    static readonly string[] AmericaChannels = { ((int)ChannelType.Android_DraviTra).ToString(), ((int)ChannelType.Android_DraviTraFB).ToString() };

    readonly object gate = new object();
    readonly Dictionary<uint, Account> accounts = new Dictionary<uint, Account>();
    readonly Dictionary<string, Account> named = new Dictionary<string, Account>();         // username
    readonly Dictionary<string, Account> channelUsers = new Dictionary<string, Account>();  // "path:user"
    readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();                // served as they are, by path
    uint nextAccount = 100001;
    HttpListener http;
    TcpListener tcp;

    public int HttpPort { get; private set; }
    public int TcpPort { get; private set; }
    public string LoginUrl { get { return "http://127.0.0.1:" + HttpPort + "/"; } }

    public static GameServer Start(int httpPort = 0, int tcpPort = 0)
    {
        GameServer s = new GameServer();
        s.tcp = new TcpListener(IPAddress.Loopback, tcpPort);
        s.tcp.Start();
        s.TcpPort = ((IPEndPoint)s.tcp.LocalEndpoint).Port;
        for (;;)
        {
            s.HttpPort = httpPort != 0 ? httpPort : FreePort();
            s.http = new HttpListener();
            s.http.Prefixes.Add(s.LoginUrl);
            try { s.http.Start(); break; }
            catch (HttpListenerException) when (httpPort == 0) { }
        }
        new Thread(s.ServeHttp) { IsBackground = true }.Start();
        new Thread(s.AcceptTcp) { IsBackground = true }.Start();
        return s;
    }

    public void Stop()
    {
        http.Close();
        tcp.Stop();
        lock (gate) foreach (TcpClient c in clients) c.Close();
    }

    /// <summary>Locks the accounts with this user name (or channel user); their logins answer "3".</summary>
    public bool LockAccount(string name)
    {
        lock (gate)
        {
            List<Account> found = ByName(name);
            foreach (Account a in found) a.Locked = true;
            return found.Count > 0;
        }
    }

    /// <summary>Sets examine mode for the accounts with this name; getAccountState answers "1" for them.</summary>
    public bool SetExamineMode(string name, bool on)
    {
        lock (gate)
        {
            List<Account> found = ByName(name);
            foreach (Account a in found) a.Examine = on;
            return found.Count > 0;
        }
    }

    /// <summary>The device id that the account's last Russian 1105 carried.</summary>
    public string DeviceOf(uint accountId)
    {
        lock (gate)
        {
            Account a;
            return accounts.TryGetValue(accountId, out a) ? a.Device : null;
        }
    }

    List<Account> ByName(string name) { return accounts.Values.Where(a => a.Name == name).ToList(); }

    static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static void Log(string line) { Console.WriteLine("[server] " + line); }

    void ServeHttp()
    {
        for (;;)
        {
            HttpListenerContext c;
            try { c = http.GetContext(); }
            catch (Exception) { return; }
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try { Answer(c); }
                catch (Exception e) { Log("http: " + e.Message); }
            });
        }
    }

    void Answer(HttpListenerContext c)
    {
        // The raw URL, as Url would read "//statistic/..." as a host
        string raw = c.Request.RawUrl;
        int q = raw.IndexOf('?');
        string path = (q < 0 ? raw : raw.Substring(0, q)).TrimStart('/');
        NameValueCollection f = HttpUtility.ParseQueryString(q < 0 ? string.Empty : raw.Substring(q + 1));
        if (c.Request.HasEntityBody)
            f.Add(HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd()));
        string reply;
        byte[] file;
        lock (gate) reply = files.TryGetValue(path, out file) ? file.Length + " bytes" : Reply(path, f);
        Log("http " + path + " -> " + (reply ?? "404"));
        byte[] body = file ?? Encoding.UTF8.GetBytes(reply ?? string.Empty);
        c.Response.StatusCode = reply == null ? 404 : 200;
        c.Response.ContentType = file != null ? "application/octet-stream" : "text/plain; charset=utf-8";
        c.Response.OutputStream.Write(body, 0, body.Length);
        c.Response.Close();
    }

    string Reply(string path, NameValueCollection f)
    {
        switch (path)
        {
            case "account/regist": case "sj/regist": return Register(f["username"], f["password"]);
            case "account/login": case "sj/login": return Login(f["username"], f["password"]);
            case "account/password": case "sj/password": return ChangePassword(f["username"], f["oldPassword"], f["newPassword"]);
            case "account/delete": return Delete(f["accountId"], f["code"]);
            case "account/sex": return SetProfile(f, "sex");
            case "account/area": return SetProfile(f, "district", "city");
            case "statistic/guide_step": return int.TryParse(f["point"], out _) ? "1" : "0";
            case "server/list": return ServerList();
            case "server/logicplayer": return LogicPlayers(f["account_id"]);
            case "getAccountState": return Find(f["account"]) is Account a && a.Examine ? "1" : "0";
            case "huawei/buoy": return f["channel"] == HuaweiChannel ? "1,buoy" + f["channel"] : "0";
        }
        if (path == "ucube/login" && f["accountId"] != null) return BindUcube(f["accessToken"], f["accountId"]);
        if (ChannelLogins.Contains(path)) return ChannelLogin(path, f);
        return AreaReply(path, f);
    }

    Account Find(string id)
    {
        uint n;
        Account a;
        return uint.TryParse(id, out n) && accounts.TryGetValue(n, out a) ? a : null;
    }

    Account NewAccount(string name, string password)
    {
        Account a = new Account { Id = nextAccount++, Name = name, Password = password, Token = Guid.NewGuid().ToString("N") };
        accounts[a.Id] = a;
        return a;
    }

    // status,udid,host:port,mess,isGM,user then, as each login reads them: binding token, bound
    // flag, bound channels; for 360 id,name,nick; for CyreVo user name, code, user id; for the
    // America channels' Facebook login bound flag, bound token
    string LoginReply(string status, Account a, string path, string channel = null)
    {
        a.Mess = Guid.NewGuid().ToString("N");
        string head = status + "," + a.Id + ",127.0.0.1:" + TcpPort + "," + a.Mess + ",0," + a.Name;
        if (path == "360/login") return head + "," + a.Name + "," + a.Name;
        if (path == "cyrevo/login") return head + "," + a.Token + "," + a.Name;
        if (path == "facebook/login" && AmericaChannels.Contains(channel)) return head + "," + (a.Bound.Count > 0 ? "1" : "0") + "," + a.Token;
        return head + "," + a.Token + "," + (a.Bound.Count > 0 ? "1" : "0") + "," + string.Join(";", a.Bound);
    }

    string Register(string name, string password)
    {
        if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(password) || name.Contains(',')) return "8";
        if (named.ContainsKey(name)) return "5";
        Account a = NewAccount(name, password);
        named[name] = a;
        return LoginReply("0", a, string.Empty);
    }

    string Login(string name, string password)
    {
        Account a;
        if (name == null || !named.TryGetValue(name, out a)) return "2";
        if (a.Locked) return "3";
        if (a.Password != password) return "4";
        return LoginReply("1", a, string.Empty);
    }

    // A channel's user is known by its id or token; the first login creates the account
    string ChannelLogin(string path, NameValueCollection f)
    {
        string user = UserFields.Select(k => f[k]).FirstOrDefault(v => !string.IsNullOrEmpty(v));
        if (user == null || user.Contains(',') || SecretFields.Any(k => f[k] == string.Empty)) return "9";
        Account a;
        bool isNew = !channelUsers.TryGetValue(path + ":" + user, out a);
        if (isNew) channelUsers[path + ":" + user] = a = NewAccount(user, null);
        if (a.Locked) return "3";
        return LoginReply(isNew ? "0" : "1", a, path, f["customChannel"]);
    }

    // 1 bound; 11 that Ucube user is bound to another account; 12 no such account or no user
    string BindUcube(string user, string accountId)
    {
        Account a = Find(accountId), b;
        if (a == null || string.IsNullOrEmpty(user)) return "12";
        if (channelUsers.TryGetValue("ucube/login:" + user, out b) && b != a) return "11";
        channelUsers["ucube/login:" + user] = a;
        if (!a.Bound.Contains(UcubeChannel)) a.Bound.Add(UcubeChannel);
        return "1";
    }

    // 1 kept; 0 no such account
    string SetProfile(NameValueCollection f, params string[] keys)
    {
        Account a = Find(f["udid"]);
        if (a == null) return "0";
        foreach (string k in keys) a.Profile[k] = f[k];
        return "1";
    }

    // 1 changed (tip 36); 2 old password wrong (tip 35); 3 no such account (tip 38)
    string ChangePassword(string name, string oldPassword, string newPassword)
    {
        Account a;
        if (name == null || !named.TryGetValue(name, out a)) return "3";
        if (a.Password != oldPassword || string.IsNullOrEmpty(newPassword)) return "2";
        a.Password = newPassword;
        return "1";
    }

    // 1 deleted; -1 no such account; -2 the code is not the one this account was given
    string Delete(string accountId, string code)
    {
        Account a = Find(accountId);
        if (a == null) return "-1";
        if (!string.IsNullOrEmpty(code) && code != a.Token) return "-2";
        accounts.Remove(a.Id);
        foreach (string k in named.Where(p => p.Value == a).Select(p => p.Key).ToList()) named.Remove(k);
        foreach (string k in channelUsers.Where(p => p.Value == a).Select(p => p.Key).ToList()) channelUsers.Remove(k);
        foreach (var k in roles.Keys.Where(k => k.account == a.Id).ToList()) roles.Remove(k);
        return "1";
    }

    string ServerList()
    {
        return "{\"list\":[" + string.Join(",", Servers.Select(s => "{\"logicid\":" + s.id + ",\"logicname\":\"" + s.name +
            "\",\"logicip\":\"127.0.0.1:" + TcpPort + "\",\"status2\":" + s.status + "}")) + "]}";
    }

    // Ids of the servers where the account has a role, joined by ';'
    string LogicPlayers(string accountId)
    {
        uint id;
        uint.TryParse(accountId, out id);
        return string.Join(";", roles.Keys.Where(k => k.account == id).Select(k => k.server).OrderBy(n => n));
    }
}
