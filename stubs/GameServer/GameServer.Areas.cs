// Stand-in for the game's servers: where the requests of each part of the game are answered.
// Each part keeps its own state and handlers in a file GameServer.<Part>.cs.
using System.Collections.Specialized;
using Util;

public partial class GameServer
{
    // TCP requests of a player who has a role; true when answered
    bool HandleArea(Conn c, Role p, ushort id, ByteBuffer b)
    {
        return HandleCurrency(c, p, id, b) || HandleChat(c, p, id, b) || HandleGuanka(c, p, id, b)
            || HandleSailor(c, p, id, b) || HandleOptions(c, p, id, b) || HandleRecharge(c, p, id, b);
    }

    // HTTP requests beyond the account logins; null for an unknown path
    string AreaReply(string path, NameValueCollection f)
    {
        if (path == "binding/account") return Binding(f);
        if (path == "LoginServer/cutpackagedownurl" || path == "version/get_package") return DownloadUrl(f);
        return LoginAreaReply(path, f);
    }
}
