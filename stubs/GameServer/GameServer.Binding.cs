// Stand-in for the game's servers: binding the account of a Russian channel's sign-in (Facebook,
// VK, Ucube) to the account in the game, as RussCallbackMessage.getBdinginfo asks.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

public partial class GameServer
{
    // The channel id each sign-in path binds as
    static readonly Dictionary<string, int> BindingChannels = new Dictionary<string, int>
    {
        { "facebook/login", (int)ChannelType.Android_FaceBook }, { "vk/login", (int)ChannelType.Android_VK }, { "ucube/login", UcubeChannel },
    };

    // 0 bound: the sign-in now enters the target account; 1 no binding account; 2 the binding
    // account is no channel sign-in, or is the target; 3 the token isn't the binding account's;
    // 4 no target account
    string Binding(NameValueCollection f)
    {
        Account b = Find(f["binding_account"]), a = Find(f["target_account"]);
        if (b == null) return "1";
        if (f["token"] != b.Token) return "3";
        if (a == null) return "4";
        string user = channelUsers.Where(p => p.Value == b && BindingChannels.ContainsKey(p.Key.Substring(0, p.Key.IndexOf(':'))))
            .Select(p => p.Key).FirstOrDefault();
        if (user == null || a == b) return "2";
        channelUsers[user] = a;
        int channel = BindingChannels[user.Substring(0, user.IndexOf(':'))];
        if (!a.Bound.Contains(channel)) a.Bound.Add(channel);
        return "0";
    }
}
